/*
 * Renames the file behind a tree file view model to the name passed as the command parameter,
 * leaving the change itself to TreeItemService.Rename.
 */
namespace ContentExplorer.Commands
{
    using ContentExplorer.Helpers;
    using SharedExplorer;

    public class RenameFileCommand : Command<string>
    {
        private readonly TreeFileItemViewModel m_fileViewModel;
        private readonly TreeItemService m_treeItemService;

        public RenameFileCommand(TreeFileItemViewModel fileViewModel, TreeItemService treeItemService)
        {
            m_fileViewModel = fileViewModel;
            m_treeItemService = treeItemService;
        }

        /// <summary>
        /// Only the linked file is checked, not the proposed name, and the reason is reset to null
        /// on success so an old message does not remain.
        /// </summary>
        public override bool CanExecute(string newName)
        {
            if (m_fileViewModel?.Info == null)
            {
                CanNotExecuteReason = "No file is linked to the command";
                return false;
            }

            if (!m_fileViewModel.Info.Exists)
            {
                CanNotExecuteReason = "File does not exist";
                return false;
            }

            CanNotExecuteReason = null;
            return true;
        }

        public override void Execute(string newName)
        {
            // A null name is ignored and leaves the file untouched.
            if (newName == null)
            {
                return;
            }

            m_treeItemService.Rename(m_fileViewModel.Info, newName);
        }
    }
}
