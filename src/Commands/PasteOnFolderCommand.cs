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

            var value = Clipboard.GetFileDropList();
            if (value.Count == 0)
            {
                CanNotExecuteReason = "The clipboard has no files";
                return false;
            }

            foreach (string path in value)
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
            if (TypedOwner.ContentDirectories.Count == 1)
            {
                this.CopyFiles(TypedOwner.ContentDirectories[0]);
                return;
            }
            else
            {
                var param = new SelectTargetPathSingleDialogViewModel(TypedOwner, (selected) =>
                {
                    this.CopyFiles(selected);
                })
                {
                    TitleText = "Select target to paste to"
                };

                ViewCreator.ShowDialog(param);
            }
        }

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
