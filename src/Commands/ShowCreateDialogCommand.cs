/*
 * Shows a create dialog for a folder node. It builds the view model lazily through the supplied
 * factory and keeps it between runs until the dialog reports success.
 */
namespace ContentExplorer.Commands
{
    using ContentExplorer.CreateDialogs;
    using SharedExplorer.Commands.Base;
    using SharedExplorer.Helpers;
    using System;

    public class ShowCreateDialogCommand : DirectoryInfoCollectionCommandBase<IDirectoryInfoCollection>
    {
        private DialogViewModelBase m_existingViewModel;

        private readonly Func<DialogViewModelBase> m_viewModelCreator;

        public ShowCreateDialogCommand(IDirectoryInfoCollection owner, Func<DialogViewModelBase> viewModelCreator)
            : base(owner)
        {
            m_viewModelCreator = viewModelCreator;
        }

        public override void Execute()
        {
            // A false result keeps the view model, so the next Execute reopens the same instance
            // with its state; true discards it so the next run builds a new one.
            m_existingViewModel = m_existingViewModel ?? m_viewModelCreator();

            if (ViewCreator.ShowDialog(m_existingViewModel))
            {
                m_existingViewModel = null;
            }
        }
    }
}
