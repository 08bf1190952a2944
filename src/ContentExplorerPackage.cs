using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualStudio.Shell;
using ContentExplorer.Helpers;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell.Interop;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using ContentExplorer.Commands;
using ContentExplorer.Content.Constants;

namespace ContentExplorer
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the 
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true, AllowsBackgroundLoading = true)]
    [Guid(PackageGuidString)]
    [ProvideMenuResource("Menus.ctmenu", version: 1)]
    [ProvideToolWindow(typeof(ContentExplorerWindow))]
    [ProvideToolWindow(typeof(GoToWindow))]
    public sealed class ContentExplorerPackage : AsyncPackage
    {
        /// <summary>
        /// ContentExplorerPackage GUID string.
        /// </summary>
        public const string PackageGuidString = "ab7bf694-37c1-43a9-9d13-9018bec421a4";

        /// <summary>
        /// Command set GUID of the tool window toolbar.
        /// </summary>
        public const string guidTWTestCommandPackageCmdSet = "e8fdb78e-5d1c-412d-b8b2-fc7edacf1235";
        public const string guidGoToWindowCommandPackageCmdSet = "e8fdb78e-5d1c-412d-b8b2-fc7edacf1236";

        public const int TWToolbar = 0x1000;

        public delegate void AfterSolutionLoadedDelegate(bool isACSolution);
        public event AfterSolutionLoadedDelegate AfterSolutionLoaded;

        public TreeItemService TreeItemService { get; private set; }

        #region Package Members
        private Dictionary<Guid, Action<int, bool?>> m_customToolBarClick = new Dictionary<Guid, Action<int, bool?>>();

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        /// <param name="cancellationToken">A cancellation token to monitor for initialization cancellation, which can occur when VS is shutting down.</param>
        /// <param name="progress">A provider for progress updates.</param>
        /// <returns>A task representing the async work of package initialization, or an already completed task if there is none. Do not return null from this method.</returns>
        protected override async Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress)
        {
            // When initialized asynchronously, the current thread may be a background thread at this point.
            // Do any initialization that requires the UI thread after switching to the UI thread.
            await JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);

            VisualStudioServiceHandler.Instance.ServiceProvider = this;
            VisualStudioServiceHandler.RegisterSolutionOpenedAction(OnACSolutionOpened, OnOtherSolutionOpened);

            await ContentExplorerWindowCommand.InitializeAsync(this);
            await GoToWindowCommand.InitializeAsync(this);

            if (await GetServiceAsync(typeof(IMenuCommandService)) is OleMenuCommandService commandService)
            {
                // Here we add the handling for the menu commands.
                // For a simple button like this we only need to use the Execute type, as it is the default when clicking a menu button.

                var commandID = new CommandID(new Guid(guidTWTestCommandPackageCmdSet), (int)ContentExplorerToolbarEnum.RefreshContent);
                var menuCommand = new MenuCommand((s,e) => MenuCommandHandler(s, e), commandID);
                commandService.AddCommand(menuCommand);

                // For the new Virtualization Toggle Button we use the powerfull type Toggle. This means the button itself will manage itself being checked or not.
                commandID = new CommandID(new Guid(guidTWTestCommandPackageCmdSet), (int)ContentExplorerToolbarEnum.EnableTreeViewVirtualization);
                menuCommand = new MenuCommand((s,e) => MenuCommandHandler(s, e, MenuButtonCommandType.Toggle), commandID);
                commandService.AddCommand(menuCommand);

                // This one is a combination of both. If the CTRL button is held down while clicking the button, it will behave like a toggle. Otherwise, it will be executed.
                commandID = new CommandID(new Guid(guidTWTestCommandPackageCmdSet), (int)ContentExplorerToolbarEnum.ExpandChildrenOfSelection);
                menuCommand = new MenuCommand((s,e) => MenuCommandHandler(s, e, MenuButtonCommandType.ToggleOrExecute), commandID);
                commandService.AddCommand(menuCommand);

                // If we need more params always start with Execute as it is the default and should be super easy to use.
                commandID = new CommandID(new Guid(guidTWTestCommandPackageCmdSet), (int)ContentExplorerToolbarEnum.ExpandParamChildren);
                menuCommand = new MenuCommand((s,e) => MenuCommandHandler(s, e, MenuButtonCommandType.Execute), commandID);
                commandService.AddCommand(menuCommand);

                commandID = new CommandID(new Guid(guidTWTestCommandPackageCmdSet), (int)ContentExplorerToolbarEnum.ExpandEventHandlerChildren);
                menuCommand = new MenuCommand((s,e) => MenuCommandHandler(s, e, MenuButtonCommandType.Execute), commandID);
                commandService.AddCommand(menuCommand);

                // Use this pattern if the only two states allowed is checked or unchecked
                commandID = new CommandID(new Guid(guidTWTestCommandPackageCmdSet), (int)ContentExplorerToolbarEnum.ShowSharedInclusions);
                menuCommand = new MenuCommand((s,e) => MenuCommandHandler(s, e, MenuButtonCommandType.Toggle), commandID);
                commandService.AddCommand(menuCommand);

                commandID = new CommandID(new Guid(guidGoToWindowCommandPackageCmdSet), (int)GoToWindowToolbarEnum.ShowCaseSensitiveSearching);
                menuCommand = new MenuCommand((s,e) => MenuCommandHandler(s, e, MenuButtonCommandType.Toggle), commandID);
                commandService.AddCommand(menuCommand);

                commandID = new CommandID(new Guid(guidTWTestCommandPackageCmdSet), (int)ContentExplorerToolbarEnum.Home);
                menuCommand = new MenuCommand((s,e) => MenuCommandHandler(s, e), commandID);
                commandService.AddCommand(menuCommand);

                commandID = new CommandID(new Guid(guidTWTestCommandPackageCmdSet), (int)ContentExplorerToolbarEnum.Sync);
                menuCommand = new MenuCommand((s,e) => MenuCommandHandler(s, e, MenuButtonCommandType.Toggle), commandID);
                commandService.AddCommand(menuCommand);

                commandID = new CommandID(new Guid(guidTWTestCommandPackageCmdSet), (int)ContentExplorerToolbarEnum.CollapseAll);
                menuCommand = new MenuCommand((s,e) => MenuCommandHandler(s, e), commandID);
                commandService.AddCommand(menuCommand);

                commandID = new CommandID(new Guid(guidTWTestCommandPackageCmdSet), (int)ContentExplorerToolbarEnum.ExpandAll);
                menuCommand = new MenuCommand((s,e) => MenuCommandHandler(s, e), commandID);
                commandService.AddCommand(menuCommand);

                commandID = new CommandID(new Guid(guidTWTestCommandPackageCmdSet), (int)ContentExplorerToolbarEnum.Preview);
                menuCommand = new MenuCommand((s,e) => MenuCommandHandler(s, e, MenuButtonCommandType.Toggle), commandID);
                commandService.AddCommand(menuCommand);

                commandID = new CommandID(new Guid(guidGoToWindowCommandPackageCmdSet), (int)GoToWindowToolbarEnum.Preview);
                menuCommand = new MenuCommand((s,e) => MenuCommandHandler(s, e, MenuButtonCommandType.Toggle), commandID);
                commandService.AddCommand(menuCommand);
            }
        }

        private void OnACSolutionOpened()
        {
            TreeItemService = new TreeItemService(VisualStudioServiceHandler.GetSolutionFullName(), true);
            AfterSolutionLoaded?.Invoke(true);
        }

        private void OnOtherSolutionOpened()
        {
            TreeItemService = null;
            AfterSolutionLoaded?.Invoke(false);
        }

        public void RegisterMenuCommandHandler(Guid handlerId, Action<int, bool?> action)
        {
            m_customToolBarClick[handlerId] = action;
        }

        private enum MenuButtonCommandType
        {
            Execute,
            Toggle,
            ToggleOrExecute,
        }

        private void MenuCommandHandler(object sender, EventArgs e, MenuButtonCommandType commandType = MenuButtonCommandType.Execute)
        {
            ThreadHelper.ThrowIfNotOnUIThread();

            var data = sender.ToString().Split(new[] { ":" }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToArray();
            var guid = new Guid(data[0]);
            int commandId;
            if (!int.TryParse(data[1], out commandId))
            {
                return;
            }

            bool? isChecked = null;
            // Because there are states that already has been changed in the object model
            // at this point, using the statechart as an example for the next state.
            if (commandType == MenuButtonCommandType.Toggle || (commandType == MenuButtonCommandType.ToggleOrExecute && Keyboard.IsKeyDown(Key.LeftCtrl)))
            {
                if (GetService(typeof(IMenuCommandService)) is OleMenuCommandService commandService)
                {
                    var commandID = new CommandID(guid, commandId);
                    var menuCommand = commandService.FindCommand(commandID);
                    if (menuCommand != null)
                    {
                        menuCommand.Checked = !menuCommand.Checked;
                        isChecked = menuCommand.Checked;
                    }
                }
            }

            m_customToolBarClick[guid]?.Invoke(commandId, isChecked);
        }
        #endregion
    }
}
