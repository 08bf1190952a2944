/*
 * Configures a dialog that creates a custom validator C# file. On confirm it writes the custom
 * validator template, filled with the selected directory's module name, module project and typed
 * name, to the full path it receives.
 */
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
    public class CreateValidatorDialogViewModel : CreateDialogSingleTargetViewModelBase
    {
        public CreateValidatorDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
            : base(treeItemService, targetDirectoryOptions.ContentDirectories)
        {
            FileNameCaption = "New validator file name:";
            TitleText = "Create new validator file";
            // The typed name is the whole file name here: "AmountCheck" gives "AmountCheck.cs".
            FileNameFormatGetter = (ContentDirectoryInfo x) =>
            {
                return "{0}.cs";
            };
        }

        protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
        {
            // A directory without a module passes null for both the module name and the project.
            string fileContents = TemplateFileHelper.GetFilledTemplate_CustomValidator(TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName, TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject, FileNameValue);
            m_treeItemService.CreateFile(selectedTargetFullName, fileContents);

            return true;
        }
    }
}
