/*
 * Renames every directory behind a folder node to one new name after a Yes/No confirmation.
 * CanExecute requires at least one linked directory, all of them existing. Execute builds the
 * confirmation text and leaves the rename to the dialog's Yes callback. That callback passes all
 * the directory infos to TreeItemService.Rename in one call.
 */
namespace ContentExplorer.Commands
{
    using ContentExplorer.CreateDialogs;
    using ContentExplorer.Helpers;
    using Microsoft.VisualStudio.Shell;
    using SharedExplorer;
    using SharedExplorer.Helpers;
    using System;
    using System.Linq;

    public class RenameFolderCommand : Command<string>
    {
        private readonly TreeDirectoryItemViewModel m_directoryViewModel;
        private readonly TreeItemService m_treeItemService;

        public RenameFolderCommand(TreeDirectoryItemViewModel directoryViewModel, TreeItemService treeItemService)
        {
            m_directoryViewModel = directoryViewModel;
            m_treeItemService = treeItemService;
        }

        public override bool CanExecute(string newName)
        {
            // A null list and an empty list both count as zero through the null-conditional and ??
            // 0.
            if ((m_directoryViewModel.ContentDirectories?.Count ?? 0) == 0)
            {
                CanNotExecuteReason = "Command does not have linked directories";
                return false;
            }

            if (m_directoryViewModel.ContentDirectories.Any(x => !x.Exists))
            {
                CanNotExecuteReason = "Directory does not exist";
                return false;
            }

            return true;
        }

        public override void Execute(string newName)
        {
            if (newName == null || m_directoryViewModel.ContentDirectories.Count == 0)
            {
                return;
            }

            // Each relative path with its root becomes a line starting with "- ", separated by
            // blank lines, so two folders give two entries below the question.
            string message = $"Do you want to rename all the following \"{m_directoryViewModel.Name}\" folders: " +
                Environment.NewLine + string.Join(Environment.NewLine + Environment.NewLine,
                m_directoryViewModel.RelativePathsWithRoot.Select(x => "- " + x));

            ViewCreator.ShowDialog(new YesNoDialogViewModel(
                "Rename all folders?",
                message,
                "Yes",
                "No",
                () =>
                {
                    // Runs only on Yes; answering No leaves every folder unchanged.
                    m_treeItemService.Rename(m_directoryViewModel.ContentDirectories.Select(x => x.Info), newName);
                }));
        }
    }
}
