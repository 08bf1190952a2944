using ContentExplorer.Content.Constants;
using ContentExplorer.Content.Model;
using ContentExplorer.Content.View;
using ContentExplorer.Helpers;
using ContentExplorer.ViewModel;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Threading;
using SharedExplorer.Content.Searches;
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Thread = System.Threading.Thread;
using WPF = System.Windows.Controls;

namespace ContentExplorer
{
    /// <summary>
    /// This class implements the tool window exposed by this package and hosts a user control.
    ///
    /// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane, 
    /// usually implemented by the package implementer.
    ///
    /// This class derives from the ToolWindowPane class provided from the MPF in order to use its 
    /// implementation of the IVsWindowPane interface.
    /// </summary>
    [Guid("afdf7655-ee45-41d8-8f71-43fce0dbc4d4")]
    public sealed class ContentExplorerWindow : ToolWindowPane
    {
        private readonly GlobalKeyboardHook m_globalKeyboardHook;
        private readonly ContentExplorerPackage m_package;
        private Watchers.ClipboardManager m_clipboardWatcher;
        private ContentControl m_contentView;
        private ViewModelBase m_contentViewModel;

        public override object Content 
        {
            get => m_content;
            set => m_content = value as ContentControl ?? m_content;
        }

        private ContentControl ContentView
        {
            get => m_contentView;
            set
            {
                if (ContentViewModel != null)
                {
                    Helpers.MVVMMapper.MapToDataContext(value, ContentViewModel);
                }
                m_contentView = value;
                m_content.Content = m_contentView;
            }
        }

        private ViewModelBase ContentViewModel
        {
            get => m_contentViewModel;
            set
            {
                if (m_contentViewModel is IDisposable disposableViewModel && value != m_contentViewModel)
                {
                    disposableViewModel.Dispose();
                }
                m_contentViewModel = value;
            }
        }

        private TreeItemService TreeItemService => m_package.TreeItemService;

        public override bool SearchEnabled { get; } = true;
        private ContentControl m_content = new ContentControl();

        /// <summary>
        /// Standard constructor for the Tool Window.
        /// </summary>
        public ContentExplorerWindow() : base(null)
        {
            m_package = VisualStudioServiceHandler.GetContentExplorerPackage();
            m_globalKeyboardHook = new GlobalKeyboardHook();

            // Set the toolbar of the window.
            ToolBar = new(new Guid(ContentExplorerPackage.guidTWTestCommandPackageCmdSet), ContentExplorerPackage.TWToolbar);

            // Set the window title.
            Caption = "Content Explorer";
        }

        /// <summary>
        /// Perform additional initialization.
        /// </summary>
        protected override void Initialize()
        {
            InitializeCustomKeyboardHotkeys();
            InitializeToolBar();

            // The ContentExplorerPackage saves a reference to current TreeItemService instance.
            // To display the same data for all queries within the same solution.
            m_package.AfterSolutionLoaded += AfterSolutionLoaded;
        }

        protected override void OnCreate()
        {
            InitializeContent();
        }

        /// <summary>
        /// Initialize <see cref="ContentControl"/> if a supported solution is loaded and clear the
        /// <see cref="ContentControl"/> if another solution is loaded.
        /// </summary>
        /// <param name="isACSolution">True if the loaded solution is supported.</param>
        private void AfterSolutionLoaded(bool isACSolution)
        {
            if (isACSolution)
            {
                InitializeContent();
            }
            else
            {
                ContentViewModel = null;
                ContentView = null;
            }
        }

        private void OnViewLoaded(object sender, RoutedEventArgs e)
        {
            var window = System.Windows.Window.GetWindow(m_content);
            if (window != null)
            {
                if (m_clipboardWatcher != null)
                {
                    m_clipboardWatcher.Dispose();
                }
                m_clipboardWatcher = new Watchers.ClipboardManager(window);
                m_clipboardWatcher.ClipboardChanged += OnClipboardChanged;
            }
        }

        private void OnClipboardChanged(object? sender, EventArgs e)
        {
            TreeItemService?.OnClipboardChanged();
        }

        private void InitializeToolBar()
        {
            ThreadHelper.ThrowIfNotOnUIThread();

            var shell = (IVsShell)ServiceProvider.GlobalProvider.GetService(typeof(IVsShell));
            var guidPackage = new Guid(ContentExplorerPackage.PackageGuidString);

            IVsPackage package = null;

            if (shell?.IsPackageLoaded(ref guidPackage, out package) == VSConstants.S_OK
                && package is ContentExplorerPackage contentExplorerPackage)
            {
                contentExplorerPackage.RegisterMenuCommandHandler(new (ContentExplorerPackage.guidTWTestCommandPackageCmdSet), ToolBarCommandHandler);
            }
            else
            {
                // Error handling
                throw new Exception("Could't initialize toolbar buttons");
            }
        }

        private void ToolBarCommandHandler(int commandId, bool? isChecked)
        {
            var isControlKeyPressed = Keyboard.IsKeyDown(Key.LeftCtrl);

            if((ContentView == null || ContentViewModel == null || isControlKeyPressed)
                && commandId == (int)ContentExplorerToolbarEnum.RefreshContent)
            {
                InitializeContent();
                return;
            }

            if (ContentView is not ContentExplorerTreeView tree || ContentViewModel is not ContentExplorerTreeViewModel treeViewModel)
            {
                return;
            }

            if (commandId == (int)ContentExplorerToolbarEnum.EnableTreeViewVirtualization) // Enable Virtualization
            {
                CESettings.EnableTreeViewVirtualization = !CESettings.EnableTreeViewVirtualization;
            }

            tree.ToolBarMenuClicked(commandId);
            treeViewModel.ToolBarButtonExecuted((ContentExplorerToolbarEnum)commandId, isChecked);
        }

        /// <summary>
        /// Initializes the toolwindows <see cref="ContentControl"/> with a new tree view
        /// if a <see cref="TreeItemService"/> is available.
        /// </summary>
        private void InitializeContent()
        {
            if (TreeItemService == null)
            {
                return;
            }

            ContentViewModel = new ContentExplorerTreeViewModel(TreeItemService);

            ContentView = new ContentExplorerTreeView();
            ContentView.Loaded += OnViewLoaded;
            TreeItemService.FetchFiles();
        }

        private void InitializeCustomKeyboardHotkeys()
        {
            ThreadHelper.ThrowIfNotOnUIThread();

            m_globalKeyboardHook.KeyboardPressed += (sender, args) =>
            {
                if (args.KeyboardState == GlobalKeyboardHook.KeyboardState.KeyDown && args.KeyboardData.VirtualCode == (uint)VirtualKeyCode.ESC)
                {
                    var package = VisualStudioServiceHandler.GetContentExplorerPackage();
                    var toolpane = package.FindToolWindow(typeof(GoToWindow), 0, false);

                    if ((toolpane != null) && (toolpane.Frame is IVsWindowFrame frame))
                    {
                        ErrorHandler.ThrowOnFailure(frame.CloseFrame(0x10100u));
                    }
                }
                else if (args.KeyboardState == GlobalKeyboardHook.KeyboardState.KeyUp && ContentView is ContentExplorerTreeView tree
                    && tree.IsKeyboardFocusWithin && Keyboard.FocusedElement is TreeViewItem)
                {
                    // Hands the tree the keys Visual Studio keeps from it (Del, F2, Ctrl+C/X/V) while a tree item has
                    // focus, once the hook's callback has returned.
                    _ = tree.Dispatcher.BeginInvoke(new Action(() => tree.OnKeyUp(sender, args)));
                }
            };
        }

        public override IVsSearchTask CreateSearch(uint dwCookie, IVsSearchQuery? pSearchQuery, IVsSearchCallback? pSearchCallback)
        {
            if (pSearchQuery == null || pSearchCallback == null)
            {
                return null;
            }

            if (ContentViewModel is ISearchHandler searchHandler)
            {
                return new GenericSearchTask<ISearchHandler>(dwCookie, pSearchQuery, pSearchCallback, searchHandler);
            }

            if (ContentViewModel != null)
            {
                throw new NotSupportedException();
            }

            return null;
        }

        public override void ClearSearch()
        {
            // We are running this in the main thread as this is provided by the shell calls.
            // Which will technically run this in main thread anyway.
            ThreadHelper.JoinableTaskFactory.Run(() =>
            {
                if (ContentViewModel is ISearchHandler searchHandler)
                {
                    searchHandler.ClearSearch();
                }

                return Task.CompletedTask;
            });
        }

        protected override void Dispose(bool disposing)
        {
            m_globalKeyboardHook?.Dispose();
            m_clipboardWatcher?.Dispose();

            // Prevent ContentControl from recreating itself on solution loads after target solution is closed.
            m_package.AfterSolutionLoaded -= AfterSolutionLoaded;

            base.Dispose(disposing);
        }
    }
}
