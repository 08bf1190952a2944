/*
 * Extends a list box so its selection can be bound as a list of strings and reported through a
 * command. Selection changes are copied into the bound list, and assigning a new list pushes its
 * strings back into the selection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ContentExplorer.Components
{
    public class CEListBox : ListBox
    {
        public static readonly DependencyProperty SelectedItemsBindableProperty =
            DependencyProperty.Register("SelectedItemsBindable", typeof(List<string>), typeof(CEListBox), new PropertyMetadata());

        public static readonly DependencyProperty SelectionChangedCommandProperty =
            DependencyProperty.Register("SelectionChangedCommand", typeof(ICommand), typeof(CEListBox), new PropertyMetadata());

        public List<string> SelectedItemsBindable
        {
            get => (List<string>) GetValue(SelectedItemsBindableProperty);
            set => SetValue(SelectedItemsBindableProperty, value);
        }

        public ICommand SelectionChangedCommand
        {
            get => (ICommand) GetValue(SelectionChangedCommandProperty);
            set => SetValue(SelectionChangedCommandProperty, value);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            // Refills the bound list in place, so the list instance a binding holds follows the
            // selection as ToString values; with no list set, only the command runs.
            SelectedItemsBindable?.Clear();
            foreach (var item in SelectedItems)
            {
                SelectedItemsBindable?.Add(item.ToString());
            }

            // The control itself is passed as the command parameter, and CanExecute is never
            // checked.
            SelectionChangedCommand?.Execute(this);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == SelectedItemsBindableProperty)
            {
                // Only assigning a new list reaches here, not edits to the current one. The copy
                // is taken first because clearing SelectedItems can run OnSelectionChanged, which
                // clears this same list.
                var items = SelectedItemsBindable?.ToList() ?? new List<string>();
                SelectedItems.Clear();
                foreach (var item in items)
                {
                    SelectedItems.Add(item);
                }
            }
            base.OnPropertyChanged(e);
        }
    }
}
