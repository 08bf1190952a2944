/*
 * Pastes the clipboard's files onto a file entry's location. Each one is copied to the owner's
 * FileInfo, and the source is deleted when its tree item is marked cut, so a cut becomes a move.
 */
namespace ContentExplorer.Commands
{
    using ContentExplorer.Helpers;
    using SharedExplorer.Commands.Base;
    using System.Windows;

    public class PasteOnFileCommand : FileEntryCommandBase<IFileEntry>
    {
        private readonly TreeItemService m_treeItemService;

        public PasteOnFileCommand(IFileEntry owner, TreeItemService treeItemService) : base(owner)
        {
            m_treeItemService = treeItemService;
        }

        public override bool CanExecute()
        {
            if (!base.CanExecute())
            {
                return false;
            }

            // An empty clipboard, or any path the service rejects, disables the command; one
            // rejected path blocks the whole paste.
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
            foreach (string path in Clipboard.GetFileDropList())
            {
                m_treeItemService.Copy(path, TypedOwner.Info);

                // Checked after the copy, so a cut source is deleted only once its copy has been
                // made.
                if (m_treeItemService.GetItem(path).IsCut)
                {
                    m_treeItemService.DeleteFile(path);
                }
            }
        }
    }
}
