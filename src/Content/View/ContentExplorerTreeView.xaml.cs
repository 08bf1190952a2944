/*
 * Code-behind for the explorer tree: it starts drags of file items and answers Enter and
 * double-click by toggling groups or opening files. While a toolbar command has switched preview
 * on, it also opens each newly selected file. Key data from GlobalKeyboardHookEventArgs is turned
 * into WPF key events and forwarded to the tree. The mouse handlers share IsDragging and
 * DraggingStartPoint: the press records the point, and later moves either cancel the drag or start
 * it once the pointer has moved far enough.
 */
using SharedExplorer;
using ContentExplorer.Components;
using ContentExplorer.Content;
using ContentExplorer.Content.Constants;
using ContentExplorer.Content.Model;
using ContentExplorer.Helpers;
using Microsoft.VisualStudio.PlatformUI;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ContentExplorer.Content.View
{
    public partial class ContentExplorerTreeView
    {
        /// <summary>
        /// Counter shared by all instances; each new view takes the current value as internalId, so
        /// the first view gets 0 and the next 1.
        /// </summary>
        private static int lastId;

        private bool IsDragging
        {
            get;
            set;
        }

        private Point DraggingStartPoint
        {
            get;
            set;
        }

        private int internalId = lastId++;

        /// <summary>
        /// Off at start; ToolBarMenuClicked flips it, and OnTreeViewSelectionChanged opens files on
        /// selection only while it is on.
        /// </summary>
        private bool m_isEnablePreviewSelected = false;

        public ContentExplorerTreeView()
        {
            this.InitializeComponent();

            debug_viewId.Visibility = Visibility.Collapsed;
            debug_viewModelId.Visibility = Visibility.Collapsed;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        private void ContentExplorerWindowControl_Loaded(object sender, RoutedEventArgs e)
        {
            var wnd = Window.GetWindow(this);
            // Drag handlers are attached only when the control sits inside a Window; otherwise
            // drag support stays off.
            if (wnd != null)
            {
                wnd.Focus();
                DirectoryTreeView.PreviewMouseLeftButtonDown += DirectoryTreeView_PreviewMouseLeftButtonDown;
                DirectoryTreeView.MouseMove += DirectoryTreeView_MouseMove;
                DirectoryTreeView.DragOver += DirectoryTreeView_DragOver;
            }
        }

        public void OnKeyUp(object sender, GlobalKeyboardHookEventArgs e)
        {
            // A KeyEventArgs needs an active presentation source, so key data arriving with none
            // is dropped.
            if (Keyboard.PrimaryDevice?.ActiveSource == null)
            {
                return;
            }

            // The virtual key code is mapped to a WPF Key and the timestamp cast to int, and the
            // args are tagged as a KeyDown event.
            var keyEventArgs = new KeyEventArgs(
                 Keyboard.PrimaryDevice,
                 Keyboard.PrimaryDevice.ActiveSource,
                 (int)e.KeyboardData.TimeStamp,
                 KeyInterop.KeyFromVirtualKey(e.KeyboardData.VirtualCode))
            { RoutedEvent = Keyboard.KeyDownEvent };
            // When focus is inside this view, the selected item container becomes the event
            // source; otherwise the source is left unset.
            if (this.IsKeyboardFocusWithin)
            {
                var containers = DirectoryTreeView.GetContainers();
                keyEventArgs.Source = containers.FirstOrDefault(x=>x.IsSelected);
            }

            DirectoryTreeView.OnKeyUp(sender, keyEventArgs);
        }

        /// <summary>
        /// Every left press arms a possible drag; MouseMove decides later whether it becomes one.
        /// </summary>
        private void DirectoryTreeView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DraggingStartPoint = e.GetPosition(null);
            this.IsDragging = true;
        }

        public void OnTreeViewSelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var isLeftCtrlPressed = Keyboard.IsKeyDown(Key.LeftCtrl);

            // Holding left Ctrl suppresses the open; right Ctrl is not checked.
            if (e.NewValue is IFileEntry model
                && this.m_isEnablePreviewSelected
                && !isLeftCtrlPressed
            )
            {
                // Passes true as the second argument, while the Enter and double-click paths pass
                // false, then gives focus back to the tree so keyboard navigation carries on
                // there.
                VisualStudioServiceHandler.OpenDocument(model.Info.FullName, true);

                var treeView = sender as CETreeView;
                treeView?.Focus();
            }
        }

        private void DirectoryTreeView_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.IsDragging)
            {
                // The drag is dropped if the button was released or the pointer is over an element
                // whose DataContext is not a FileItem.
                if (e.LeftButton != MouseButtonState.Pressed
                    || e.OriginalSource is not FrameworkElement { DataContext: FileItem })
                {
                    IsDragging = false;
                }
            }

            if (this.IsDragging)
            {
                var currentPosition = e.GetPosition(null);
                // Offset from the press point: starting at (100, 50) and now at (104, 58) gives
                // (-4, -8), and with a 4-pixel vertical minimum the 8 exceeds it and the drag
                // begins.
                var offset = this.DraggingStartPoint - currentPosition;

                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    if (Math.Abs(offset.X) > SystemParameters.MinimumHorizontalDragDistance ||
                        Math.Abs(offset.Y) > SystemParameters.MinimumVerticalDragDistance)
                    {
                        // The dragged item is the tree's selected item, found through TreeHelper,
                        // and nothing starts when none is selected.
                        var selectedItem = TreeHelper.GetSelectedTreeViewItem(DirectoryTreeView);
                        if (selectedItem == null)
                        {
                            return;
                        }

                        // A selection that is not a FileItem drags an empty DataObject, which
                        // DirectoryTreeView_DragOver answers with None.
                        var dragData = new DataObject();
                        if (selectedItem.DataContext is FileItem dragItem)
                        {
                            dragData = new DataObject("myFormat", dragItem);
                        }

                        DragDrop.DoDragDrop(selectedItem, dragData, DragDropEffects.Move);
                        e.Handled = true;
                    }
                }
            }
        }

        private static void DirectoryTreeView_DragOver(object sender, DragEventArgs e)
        {
            // Only data in the "myFormat" format is accepted, and only as a move.
            e.Effects = e.Data.GetDataPresent("myFormat") ? DragDropEffects.Move : DragDropEffects.None;
            e.Handled = true;
        }

        #region TreeView Event Handlers/Internal

        private void OnTreeItemKeyDown(object sender, KeyEventArgs e)
        {
            // This is in response to a KeyDown event for the entire tree view.  We check to see if the Return
            // Key is the one pressed.
            if (e.OriginalSource is TreeViewItem tvItem && e.Key == Key.Return)
            {
                if(!tvItem.IsSelected)
                {
                    return;
                }

                // A group toggles only when it has items, but the key is marked handled either
                // way; a file opens only with a non-empty extension, so Enter on a file without
                // one stays unhandled.
                switch (tvItem.Header)
                {
                    case IGroupResult group:
                    {
                        // If the original source of the event is a TreeViewItem and the key
                        // returned was the Return Key the toggle the expanded state of the tree item.
                        if (group.AllItems.Any())
                        {
                            tvItem.IsExpanded = !tvItem.IsExpanded;
                        }

                        e.Handled = true;
                        break;
                    }
                    case IFileEntry file:
                    {
                        if (!string.IsNullOrEmpty(file.Info?.Extension))
                        {
                            VisualStudioServiceHandler.OpenDocument(file.Info.FullName, false);
                            e.Handled = true;
                        }

                        break;
                    }
                }
            }
        }

        // Rename Operation Handlers
        /// <summary>
        /// When the Rename Textbox Looses focus then we need to
        /// hide the textbox again
        /// </summary>
        private void RenameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // If the Control was the TextBox the hide it
            if (sender is TextBox { Name: "RenameTextBox" } textBox)
            {
                // Hide the Rename TextBox
                textBox.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The item under the pointer gets focus before the right click goes on; marking it handled
        /// stops ancestor items from taking focus next.
        /// </summary>
        private void EventMouseRightButtonDown_OnHandler(object sender, MouseEventArgs e)
        {
            if (sender is TreeViewItem item)
            {
                item.Focus();
                e.Handled = true;
            }
        }

        private void TreeViewItemSelected(object sender, RoutedEventArgs e)
        {

        }

        private void EventMouseDbl_OnHandler(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Handled is set first so the event counts as consumed even when nothing below
                // acts.
                e.Handled = true;
                if (sender is TreeViewItem item)
                {
                    // Only the selected item acts, so other items receiving the same double click
                    // return without change.
                    if(!item.IsSelected)
                    {
                        return;
                    }
                    
                    switch (item.Header)
                    {
                        // Same rules as Enter: groups toggle only if they have items, and files
                        // open only with an extension.
                        case IGroupResult group:
                        {
                            if (group.AllItems.Any())
                            {
                                item.IsExpanded = !item.IsExpanded;
                            }

                            break;
                        }
                        case IFileEntry file:
                        {
                            if (!string.IsNullOrEmpty(file.Info?.Extension))
                            {
                                VisualStudioServiceHandler.OpenDocument(file.Info.FullName, false);
                            }

                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures while opening are reported through ExceptionHelper instead of leaving
                // the mouse handler.
                ExceptionHelper.ReportException(exception);
            }
        }

        #endregion

        private void HandleContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
        }

        internal void ToolBarMenuClicked(int commandId)
        {
            // Only this one command id toggles preview-on-select; every other id is ignored.
            if (commandId == (int)ContentExplorerToolbarEnum.Preview)
            {
                this.m_isEnablePreviewSelected = !m_isEnablePreviewSelected;
            }
        }
    }
}
