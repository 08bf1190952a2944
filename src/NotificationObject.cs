/*
 * Base for property-change notification: SetAndRaise stores a value and then raises
 * PropertyChanged named after the calling property.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ContentExplorer
{
    public class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void SetAndRaise<T>(ref T field, T value, [CallerMemberName] string callerMemberName = null)
        {
            // No comparison is made, so assigning an unchanged value still raises the event.
            field = value;
            RaisePropertyChanged(callerMemberName);
        }

        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
