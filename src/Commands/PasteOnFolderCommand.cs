/*
 * Pastes clipboard files into a folder node. CanExecute requires at least one clipboard file and
 * every path accepted by TreeItemService.ValidateFilePath. When the node holds exactly one
 * directory, Execute copies straight into it. Otherwise it opens a dialog for picking the target,
 * and the copy runs from that dialog's callback.
 */
namespace ContentExplorer.Commands
{
    using ContentExplorer.CreateDialogs;
    using ContentExplorer.Helpers;
    using SharedExplorer.Commands.Base;
    using SharedExplorer.Helpers;
    using System.Windows;

    public class PasteOnFolderCommand : DirectoryInfoCollectionCommandBase<IDirectoryInfoCollection>
    {
        private readonly TreeItemService m_treeItemService;

        public PasteOnFolderCommand(IDirectoryInfoCollection owner, TreeItemService treeItemService) : base(owner)
        {
            m_treeItemService = treeItemService;
        }

        public override bool CanExecute()
        {
            if (!base.CanExecute())
            {
                return false;
            }

            var fileDropList = Clipboard.GetFileDropList();
            if (fileDropList.Count == 0)
            {
                CanNotExecuteReason = "The clipboard has no files";
                return false;
            }

            foreach (string path in fileDropList)
            {
                if (!m_treeItemService.ValidateFilePath(path))
                {
                    CanNotExecuteReason = "The clipboard has no files";
                    return false;
                }
            }

            return true;
        }

        public override void Execute()
        {
            // Zero directories also take the dialog branch, since only a count of exactly one
            // skips it.
            if (TypedOwner.ContentDirectories.Count == 1)
            {
                this.CopyFiles(TypedOwner.ContentDirectories[0]);
            }
            else
            {
                // The callback receives the directory the user picked and runs the same copy
                // routine as the single-directory case.
                var dialogViewModel = new SelectTargetPathSingleDialogViewModel(TypedOwner, (selected) =>
                {
                    this.CopyFiles(selected);
                })
                {
                    TitleText = "Select target to paste to"
                };

                ViewCreator.ShowDialog(dialogViewModel);
            }
        }

        /// <summary>
        /// Reads the clipboard again at copy time, so the dialog branch uses whatever the clipboard
        /// holds when the user confirms. Each source is deleted after its copy when its item is
        /// marked cut.
        /// </summary>
        private void CopyFiles(ContentDirectoryInfo target)
        {
            foreach (string path in Clipboard.GetFileDropList())
            {
                m_treeItemService.Copy(path, target.FullName);

                if (m_treeItemService.GetItem(path).IsCut)
                {
                    m_treeItemService.DeleteFile(path);
                }
            }
        }
    }
}
