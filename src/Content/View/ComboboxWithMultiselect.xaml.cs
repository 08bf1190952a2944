/*
 * Multi-select dropdown whose options carry their own IsSelected flag, with a text box summarising
 * the chosen names. Clicking an option's check box or button toggles that flag, keeps the list
 * open and rebuilds the summary. Closing the list copies the chosen options into SelectedItems,
 * and the clear button unselects everything. Assigning a new SelectedItems collection triggers a
 * summary refresh, and the two routed events let ancestors react to clearing and closing.
 */
using ContentExplorer.Content.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ContentExplorer.Content.View
{
    /// <summary>
    /// Interaction logic for ComboboxWithMultiselect.xaml
    /// </summary>
    public partial class ComboboxWithMultiselect : UserControl
    {
        public ComboboxWithMultiselect()
        {
            InitializeComponent();
        }

        #region EVENTS 

        /// <summary>
        /// Choice lives in each option's IsSelected flag, so the ComboBox's own selection is reset
        /// at once; setting null raises SelectionChanged again, but that second pass only sets null
        /// once more.
        /// </summary>
        private void OnCbObjectsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cb = sender as ComboBox;
            if (cb != null)
            {
                cb.SelectedItem = null;
            }
        }

        private void ComboboxPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is CheckBox checkBox)
            {
                // The check box is toggled here by hand because the press is marked handled; a
                // null state stays null, and the list is reopened so several options can be picked
                // in one go.
                checkBox.IsChecked = !checkBox.IsChecked;
                cbModules.IsDropDownOpen = true;
                e.Handled = true;

                RefreshTextBoxText();
            }

            // For a button the option is found by comparing its Name with the button's content
            // text; only the first match is toggled, so options sharing a name cannot be told
            // apart.
            if (sender is Button button)
            {
                foreach (SelectableObjComboBox model in cbModules.Items)
                {
                    if (model.Name == button.Content.ToString())
                    {
                        model.IsSelected = !model.IsSelected;
                        break;
                    }
                }

                cbModules.IsDropDownOpen = true;
                e.Handled = true;

                RefreshTextBoxText();
            }
        }
        
        private void ButtonClearAll_OnClick(object sender, RoutedEventArgs e)
        {
            if (ClearButtonClickEvent != null)
            {
                // Empties the summary and bubbles ClearButtonClick before the flags are reset.
                tbObjects.Text = string.Empty;
                var clearArgs = new RoutedEventArgs(ClearButtonClickEvent);
                this.RaiseEvent(clearArgs);
            }

            // Options must be set here, since Where on a null collection throws.
            foreach (var module in this.Options.Where(x => x.IsSelected))
            {
                module.IsSelected = false;
            }

            // A fresh empty collection makes the SelectedItems callback run, which rebuilds the
            // summary from the now unselected items.
            this.SelectedItems = new ObservableCollection<SelectableObjComboBox>();
        }


        private void OnDropDownClosed(object sender, System.EventArgs e)
        {
            // DropDownClosed is raised only when the list is really shut.
            if (ClearButtonClickEvent != null && !cbModules.IsDropDownOpen)
            {
                var closedArgs = new RoutedEventArgs(DropDownClosedEvent);
                this.RaiseEvent(closedArgs);
            }

            var selectedOptions = new List<SelectableObjComboBox>();
            foreach (var module in this.Options.Where(x => x.IsSelected))
            {
                selectedOptions.Add(module);
            }

            // A new collection is assigned each time so the property sees a changed value even
            // when the same options are chosen; changing the old one in place would not run the
            // callback.
            this.SelectedItems = new ObservableCollection<SelectableObjComboBox>(selectedOptions);
        }

        #endregion

        #region .:: Private Methods ::.

        private void RefreshTextBoxText()
        {
            var objectNames = new List<string>();
            foreach (SelectableObjComboBox model in cbModules.Items)
            {
                if (model.IsSelected)
                {
                    objectNames.Add(model.Name);
                }
            }

            // Names follow the order of cbModules.Items; with Core and Ui selected the text
            // becomes "Core, Ui", and with nothing selected it is empty.
            tbObjects.Text = string.Join(", ", objectNames);
        }

        #endregion

        #region .:: DependencyProperties

        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label",
                typeof(string),
                typeof(ComboboxWithMultiselect),
                new PropertyMetadata(""));

        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public static readonly DependencyProperty OptionsProperty =
            DependencyProperty.Register("Options",
                typeof(ObservableCollection<SelectableObjComboBox>),
                typeof(ComboboxWithMultiselect),
                new PropertyMetadata(null));

        public ObservableCollection<SelectableObjComboBox> Options
        {
            get => (ObservableCollection<SelectableObjComboBox>)GetValue(OptionsProperty);
            set => SetValue(OptionsProperty, value);
        }

        /// <summary>
        /// The callback runs only when a different collection object is assigned, not when items
        /// are added to or removed from the current one.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems",
                typeof(ObservableCollection<SelectableObjComboBox>),
                typeof(ComboboxWithMultiselect),
                new PropertyMetadata((obj, args) => ((ComboboxWithMultiselect)obj).RefreshTextBoxText()));

        public ObservableCollection<SelectableObjComboBox> SelectedItems
        {
            get => (ObservableCollection<SelectableObjComboBox>)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }

        /// <summary>
        /// Bubbling routed events, so any ancestor can handle clearing and closing without a direct
        /// reference to this control.
        /// </summary>
        public static readonly RoutedEvent ClearButtonClickEvent =
            EventManager.RegisterRoutedEvent("ClearButtonClick",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(ComboboxWithMultiselect));

        public event RoutedEventHandler ClearButtonClick
        {
            add => AddHandler(ClearButtonClickEvent, value);
            remove => RemoveHandler(ClearButtonClickEvent, value);
        }

        public static readonly RoutedEvent DropDownClosedEvent =
            EventManager.RegisterRoutedEvent("DropDownClosed",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(ComboboxWithMultiselect));

        public event RoutedEventHandler DropDownClosed
        {
            add => AddHandler(DropDownClosedEvent, value);
            remove => RemoveHandler(DropDownClosedEvent, value);
        }

        #endregion

        
    }
}
