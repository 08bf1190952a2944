using ContentExplorer.Content.View;
using Microsoft.VisualStudio.Shell;
using System;
using System.Runtime.InteropServices;

namespace ContentExplorer
{
    /// <summary>
    /// Tool window hosting the <see cref="GoToControl"/> quick-open search.
    /// </summary>
    [Guid("3b0e8d52-7c41-4f6a-9d1e-5a2c8f0b6e47")]
    public sealed class GoToWindow : ToolWindowPane
    {
        /// <summary>
        /// Id of the Go To toolbar in the guidGoToWindowCommandPackageCmdSet command set.
        /// </summary>
        public const int GoToToolbar = 0x1000;

        // The package keeps one toolbar handler per command set, so it is registered once and
        // forwards to the most recently created window.
        private static GoToWindow s_current;

        public GoToWindow() : base(null)
        {
            Caption = "Go To";
            ToolBar = new(new Guid(ContentExplorerPackage.guidGoToWindowCommandPackageCmdSet), GoToToolbar);
            Content = new GoToControl();
        }

        protected override void Initialize()
        {
            ThreadHelper.ThrowIfNotOnUIThread();

            if (s_current == null)
            {
                VisualStudioServiceHandler.GetContentExplorerPackage().RegisterMenuCommandHandler(
                    new(ContentExplorerPackage.guidGoToWindowCommandPackageCmdSet),
                    (commandId, isChecked) => (s_current?.Content as GoToControl)?.ToolBarMenuClickAction?.Invoke(commandId));
            }

            s_current = this;
        }
    }
}
