/*
 * A TreeView with keyboard handling and a bindable context menu. Each key-up goes first to
 * inline-rename handling: F2 on a tree item reveals and fills a RenameTextBox, and Return or
 * Escape in that box hides it. Only when that returns null are the context menu items searched for
 * one whose InputGestureText matches the pressed key and modifiers, and the matching commands run.
 * A left click without Left Ctrl runs ClearSecondarySelectedItemsCommand. The menu's items follow
 * ContextMenuItemsSource.
 */
namespace ContentExplorer.Components
{
    using ContentExplorer.Content.Model;
    using ContentExplorer.Helpers;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public class CETreeView : TreeView
    {
        public static readonly DependencyProperty ClearSecondarySelectedItemsCommandProperty = DependencyProperty.Register("ClearSecondarySelectedItemsCommand", typeof(ICommand), typeof(CETreeView), new PropertyMetadata(null));
        /// <summary>
        /// Its change callback pushes the new sequence straight into ContextMenu.ItemsSource.
        /// </summary>
        public static readonly DependencyProperty ContextMenuItemsSourceProperty = DependencyProperty.Register("ContextMenuItemsSource", typeof(IEnumerable<IContextMenuItem>), typeof(CETreeView), new FrameworkPropertyMetadata(null, OnContextMenuItemsChanged));

        /// <summary>
        /// Depth-first walk of the visual tree. Each TreeViewItem is yielded before its
        /// descendants, and the walk continues inside items, so nested containers are returned too.
        /// </summary>
        private IEnumerable<TreeViewItem> GetContainerRecursive(DependencyObject depObj)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                if (child is TreeViewItem item)
                {
                    yield return item;
                }

                foreach (TreeViewItem childItem in this.GetContainerRecursive(child))
                {
                    yield return childItem;
                }
            }
        }

        public IEnumerable<TreeViewItem> GetContainers()
        {
            return this.GetContainerRecursive(this);
        }

        /// <summary>
        /// Returns null when the key did not come from a tree item, or when a matching command
        /// cannot execute. Otherwise it returns a boxed true or false, telling whether any command
        /// ran.
        /// </summary>
        private object HandleGestureCommand(KeyEventArgs e)
        {
            if (!(e.OriginalSource is TreeViewItem))
            {
                return null;
            }

            // Refreshes the bound items first, so gesture matching uses the current menu entries.
            this.GetBindingExpression(ContextMenuItemsSourceProperty).UpdateTarget();

            KeyGestureConverter converter = new KeyGestureConverter();

            // A gesture text such as Ctrl+C parses to Key C with Control modifiers. Both must
            // equal the event exactly, so Ctrl+Shift+C does not match it.
            List<IContextMenuItem> items = ContextMenuItemsSource
            .Where(x =>
                x.InputGestureText != null
                )
            .Where(x =>
                ((KeyGesture)converter.ConvertFromString(x.InputGestureText)).Key == e.Key)
            .Where(x =>
                ((KeyGesture)converter.ConvertFromString(x.InputGestureText)).Modifiers == Keyboard.Modifiers)
            .ToList();

            bool anyHandled = false;
            foreach (IContextMenuItem item in items)
            {
                // Stops at the first item that cannot run; items executed earlier in the list stay
                // executed.
                if (item == null || !item.CommandCollection.CanExecute())
                {
                    return null;
                }

                item.CommandCollection.Execute();
                anyHandled = true;
            }

            return anyHandled;
        }

        private object HandleToggleRename(KeyEventArgs e)
        {
            switch (e.OriginalSource)
            {
                // Ctrl+F2 is left out here, so it falls through to gesture matching.
                case TreeViewItem item
                    when e.KeyboardDevice.Modifiers != ModifierKeys.Control
                      && e.Key == Key.F2:

                    if (CustomVisualTreeHelper.FindChild<TextBox>(item, "RenameTextBox") is TextBox box)
                    {
                        if (SelectedItem is IFileEntry fileEntry
                            && fileEntry.Info != null)
                        {
                            box.Text = System.IO.Path.GetFileNameWithoutExtension(fileEntry.Info.FullName);
                        }
                        else if (SelectedItem is IDirectoryInfoCollection collection
                          && collection?.ContentDirectories?.Any() == true)
                        {
                            box.Text = System.IO.Path.GetFileName(collection.ContentDirectories.First().FullName);
                        }

                        box.SelectAll();
                        box.Visibility = Visibility.Visible;
                        _ = box.Focus();
                    }

                    // Returns true even when no RenameTextBox was found, which still stops gesture
                    // handling for this F2.
                    return true;

                // Return and Escape only collapse the box here, and the method then returns null.
                case TextBox textBox:
                    switch (e.Key)
                    {
                        case Key.Return:
                        case Key.Escape:
                            textBox.Visibility = Visibility.Collapsed;
                            break;
                    }
                    break;
            }

            return null;
        }

        public void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Gesture commands run only when rename handling returned null, which includes every
            // key coming from the text box.
            if (this.HandleToggleRename(e) == null)
            {
                _ = this.HandleGestureCommand(e);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Gives the context menu the tree's DataContext only when it has none, since a
            // ContextMenu sits in its own popup and does not inherit it.
            if (this.ContextMenu.DataContext == null)
            {
                this.ContextMenu.DataContext = this.DataContext;
            }
        }

        private static void OnContextMenuItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CETreeView)d).SetContextMenuSource();
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left Ctrl key is checked, so holding right Ctrl still clears the secondary
            // selection.
            if (!Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                ClearSecondarySelectedItemsCommand?.Execute(null);
            }
        }

        private void SetContextMenuSource()
        {
            this.ContextMenu.ItemsSource = ContextMenuItemsSource;
        }

        public ICommand ClearSecondarySelectedItemsCommand
        {
            get
            {
                return (ICommand)GetValue(ClearSecondarySelectedItemsCommandProperty);
            }

            set
            {
                SetValue(ClearSecondarySelectedItemsCommandProperty, value);
            }
        }

        public IEnumerable<IContextMenuItem> ContextMenuItemsSource
        {
            get
            {
                return (IEnumerable<IContextMenuItem>)GetValue(ContextMenuItemsSourceProperty);
            }

            set
            {
                SetValue(ContextMenuItemsSourceProperty, value);
            }
        }

        public CETreeView()
        {
            // Both handlers are attached for the control's lifetime and never removed.
            this.PreviewMouseLeftButtonDown += this.OnPreviewMouseLeftButtonDown;
            this.KeyUp += this.OnKeyUp;
        }
    }
}
