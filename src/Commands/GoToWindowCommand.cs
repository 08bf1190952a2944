/*
 * Registers a Visual Studio menu command that opens the Go To tool window. InitializeAsync must
 * run on package load before the menu item exists; it creates the single Instance, whose
 * constructor adds the command to the menu service. When invoked, the handler fills the window
 * with every tree item as a file entry and one module filter per distinct main module. It then
 * sizes the window to 500 by 300, moves it to the top right of the active document window, and
 * shows it.
 */
namespace ContentExplorer.Commands
{
    using ContentExplorer.Content.Model;
    using ContentExplorer.Content.View;
    using ContentExplorer.Helpers;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Design;
    using System.Linq;
    using System.Threading.Tasks;

    internal sealed class GoToWindowCommand
    {
        public static readonly Guid CommandSet = new Guid("52c6acb7-465f-4166-9e80-d43640be043c");
        /// <summary>
        /// Together with CommandSet, forms the CommandID that the constructor registers.
        /// </summary>
        public const int CommandId = 256;

        private readonly ContentExplorerPackage m_package;

        /// <summary>
        /// Read from the package on every access, so it reflects the package's current service and
        /// may be null.
        /// </summary>
        private TreeItemService m_treeItemService => m_package.TreeItemService;

        private GoToWindowCommand(AsyncPackage package, OleMenuCommandService commandService)
        {
            // The cast runs before the null check. A null package reaches the throw, while a
            // package of another type fails the cast with InvalidCastException.
            this.m_package = (ContentExplorerPackage)package ?? throw new ArgumentNullException(nameof(package));
            commandService = commandService ?? throw new ArgumentNullException(nameof(commandService));

            CommandID menuCommandID = new CommandID(CommandSet, CommandId);
            MenuCommand menuItem = new MenuCommand(this.OpenGoToWindow, menuCommandID);
            commandService.AddCommand(menuItem);
        }

        public static GoToWindowCommand Instance
        {
            get;
            private set;
        }

        private IAsyncServiceProvider ServiceProvider
        {
            get
            {
                return m_package;
            }
        }

        public static async Task InitializeAsync(AsyncPackage package)
        {
            // Switches to the UI thread before querying the menu service and registering the
            // command.
            await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync(package.DisposalToken);

            // The as-cast yields null when the service is not an OleMenuCommandService, and the
            // constructor then throws ArgumentNullException.
            OleMenuCommandService commandService = await package.GetServiceAsync(typeof(IMenuCommandService)) as OleMenuCommandService;
            Instance = new GoToWindowCommand(package, commandService);
        }

        private void OpenGoToWindow(object sender, EventArgs e)
        {
            // Passing true creates the tool window with instance id 0 if it does not exist yet.
            var window = VisualStudioServiceHandler.GetContentExplorerPackage().FindToolWindow(typeof(GoToWindow), 0, true);
            if (window?.Frame == null)
            {
                throw new NotSupportedException("Cannot create tool window");
            }

            ThreadHelper.ThrowIfNotOnUIThread(nameof(OpenGoToWindow));

            if (window.Content is GoToControl goToControl)
            {
                goToControl.ClearContent();

                // With no service the content is only cleared, but the window is still sized and
                // shown.
                if (m_treeItemService != null)
                {
                    // Each tree item becomes a FileItem with its name and full path. Items without
                    // ModuleInfo are left out of the module list, and items sharing a MainModule
                    // collapse into one combo entry.
                    goToControl.UpdateData(
                        new ObservableCollection<Item>(
                            m_treeItemService.GetAllItems().Select(x => new FileItem
                            {
                                Name = x.Name,
                                Path = x.Info.FullName,
                            })),
                        new ObservableCollection<SelectableObjComboBox>(
                            m_treeItemService.GetAllItems()
                                .Where(x => x.ModuleInfo != null)
                                .GroupBy(x => x.ModuleInfo.MainModule)
                                .Select(x => new SelectableObjComboBox(x.Key))));
                }

                // SetFramePos takes this Guid by reference; both calls pass the same empty value.
                var target = Guid.Empty;
                if (window.Frame is IVsWindowFrame frame)
                {
                    frame.SetFramePos(
                        VSSETFRAMEPOS.SFP_fSize,
                        ref target,
                        0,
                        0,
                        500,
                        300);

                    if (VisualStudioServiceHandler.Instance.ServiceProvider.GetService(typeof(EnvDTE.DTE)) is EnvDTE.DTE dte
                        && dte.ActiveDocument?.ActiveWindow is EnvDTE.Window activeWindow)
                    {
                        // Right-aligns the window with the active document window: with Left 100
                        // and Width 1200, x is 800, so the 500-wide frame ends at 1300.
                        int x = activeWindow.Left + activeWindow.Width - 500;
                        int y = activeWindow.Top;

                        frame.SetFramePos(
                            VSSETFRAMEPOS.SFP_fMove,
                            ref target,
                            x,
                            y,
                            0,
                            0);
                    }

                    // Reached only when the content is a GoToControl and the frame is an
                    // IVsWindowFrame; a failing HRESULT from Show becomes an exception.
                    ErrorHandler.ThrowOnFailure(frame.Show());
                }
            }
        }
    }
}
