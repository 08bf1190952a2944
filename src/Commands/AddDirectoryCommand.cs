/*
 * Opens the create-directory dialog for a folder node. It builds a CreateDirectoryDialogViewModel
 * from the owner's directory collection and the shared tree item service, and hands it to
 * ViewCreator to show; the dialog does the creating.
 */
namespace ContentExplorer.Commands
{
    using ContentExplorer.CreateDialogs;
    using ContentExplorer.Helpers;
    using SharedExplorer.Commands.Base;
    using SharedExplorer.Helpers;

    public class AddDirectoryCommand : DirectoryInfoCollectionCommandBase<IDirectoryInfoCollection>
    {
        private readonly TreeItemService m_treeItemService;
        private readonly IDirectoryInfoCollection m_owner;

        public AddDirectoryCommand(IDirectoryInfoCollection owner, TreeItemService treeItemService) : base(owner)
        {
            m_treeItemService = treeItemService;
            m_owner = owner;
        }

        public override void Execute()
        {
            ViewCreator.ShowDialog(new CreateDirectoryDialogViewModel(m_treeItemService, m_owner));
        }
    }
}
