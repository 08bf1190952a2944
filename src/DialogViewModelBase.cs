/*
 * Supplies the parts shared by every dialog view model: a title, a No command with its caption,
 * and DialogResultValue, which signals a result through property-changed notification.
 */
using ContentExplorer.Content.Model;
using System.Windows.Input;

namespace ContentExplorer
{
    public abstract class DialogViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Matches the property's own name and is the name raised when a result is set.
        /// </summary>
        public const string NameOfDialogResultModelProperty = "DialogResultValue";
        private bool? m_dialogResult;
        public bool? DialogResultValue
        {
            get => m_dialogResult;
            protected set
            {
                // The setter stores the value only for the duration of the notification and then
                // resets it to null. A listener therefore reads the result during the event, the
                // property reads null afterwards, and assigning the same value again still
                // notifies because it differs from null.
                if (m_dialogResult != value)
                {
                    m_dialogResult = value;
                    RaisePropertyChanged(NameOfDialogResultModelProperty);
                    m_dialogResult = null;
                }
            }
        }
        public string TitleText { get; set; }
        public ICommand NoCommand { get; }
        public string NoText { get; set; }

        public DialogViewModelBase()
        {
            NoCommand = new RelayCommand(ExecuteNoCommand);
            NoText = "Close";
        }

        protected virtual void ExecuteNoCommand(object parameter)
        {
            // 실행 취소 또는 전체 취소의 의미로, 설정된 명령이 없을 경우 작업을 취소하고 창을 닫는 것으로 약속
            DialogResultValue = false;
        }
    }
}
