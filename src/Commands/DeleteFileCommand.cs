/*
 * Deletes the one file behind a file entry by passing its FileInfo to the shared tree item
 * service.
 */
namespace ContentExplorer.Commands
{
    using ContentExplorer.CreateDialogs;
    using ContentExplorer.Helpers;
    using SharedExplorer.Commands.Base;
    using SharedExplorer.Helpers;

    public class DeleteFileCommand : FileEntryCommandBase<IFileEntry>
    {
        private readonly TreeItemService m_treeItemService;

        /// <summary>
        /// The service is shared with the other tree commands and makes the file-system change.
        /// </summary>
        public DeleteFileCommand(IFileEntry owner, TreeItemService treeItemService) : base(owner)
        {
            m_treeItemService = treeItemService;
        }

        public override void Execute()
        {
            m_treeItemService.Delete(TypedOwner.Info);
        }
    }
}
