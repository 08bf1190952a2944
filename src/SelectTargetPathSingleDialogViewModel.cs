/*
 * Lets the user pick one target directory and, on Yes, passes the chosen ContentDirectoryInfo to
 * the callback given at construction. Afterwards the base closes the dialog with a true result,
 * because CloseAfterYesCommand defaults to true. No validators are added.
 */
using System;

namespace ContentExplorer
{
    public class SelectTargetPathSingleDialogViewModel : YesNoDialogViewModelBase
    {
        public TargetPathSingleTemplateModel TargetPathModel { get; }
        private Action<ContentDirectoryInfo> m_acceptDialogAction;
        

        public SelectTargetPathSingleDialogViewModel(IDirectoryInfoCollection targetDirectoryOptions, Action<ContentDirectoryInfo> acceptDialogAction)
        {
            TargetPathModel = new TargetPathSingleTemplateModel(targetDirectoryOptions.ContentDirectories);
            m_acceptDialogAction = acceptDialogAction;
            YesText = "Select";
        }

        protected override void ExecuteYesCommand(object p)
        {
            // SelectedDirectoryInfo resolves the selected display key through the options
            // dictionary at the moment Yes is executed.
            m_acceptDialogAction(TargetPathModel.SelectedDirectoryInfo);
        }
    }
}
