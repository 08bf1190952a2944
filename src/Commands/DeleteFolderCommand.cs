/*
 * Deletes every directory behind a folder node, making one TreeItemService.Delete call per
 * directory.
 */
namespace ContentExplorer.Commands
{
    using ContentExplorer.Helpers;
    using SharedExplorer.Commands.Base;

    public class DeleteFolderCommand : DirectoryInfoCollectionCommandBase<IDirectoryInfoCollection>
    {
        private readonly TreeItemService m_treeItemService;

        public DeleteFolderCommand(IDirectoryInfoCollection owner, TreeItemService treeItemService) : base(owner)
        {
            m_treeItemService = treeItemService;
        }

        public override void Execute()
        {
            // A folder node can hold several directories; each one is removed in list order, and
            // an empty list deletes nothing.
            foreach (ContentDirectoryInfo directory in TypedOwner.ContentDirectories)
            {
                m_treeItemService.Delete(directory.Info);
            }
        }
    }
}
