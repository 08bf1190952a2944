/*
 * Dialog view model that writes one new filter C# source file from a filled template into a single
 * Server project directory chosen by the user.
 */
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
    /// <summary>
    /// View model for the create filter dialog
    /// </summary>
    public class CreateFilterDialogViewModel : CreateDialogSingleTargetViewModelBase
    {
        public CreateFilterDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
            : base(treeItemService, targetDirectoryOptions.ContentDirectories)
        {
            FileNameCaption = "New filter name:";

            TitleText = "Create new filter";

            // The directory argument is ignored, so an entered name of Order gives Order.cs.
            FileNameFormatGetter = (x) => "{0}.cs";
        }

        protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
        {
            // Module name and module project both become null when the selected directory has no
            // module, and they are passed to the template as they are.
            string template = TemplateFileHelper.GetFilledTemplate_Filter(
                TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName,
                TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject,
                FileNameValue);

            this.m_treeItemService.CreateFile(selectedTargetFullName, template);
            return true;
        }
    }
}
