/*
 * Dialog view model that writes one new entity XML file, built from a filled entity template, into
 * a single Server project directory chosen by the user.
 */
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
    /// <summary>
    /// View model for the create entity dialog
    /// </summary>
    public class CreateEntityDialogViewModel : CreateDialogSingleTargetViewModelBase
    {
        public CreateEntityDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
            : base(treeItemService, targetDirectoryOptions.ContentDirectories)
        {
            FileNameCaption = "New entity name:";

            TitleText = "Create new entity";

            // The format ignores the chosen directory, so an entered name of Order gives
            // OrderEntity.xml.
            FileNameFormatGetter = (x) => "{0}Entity.xml";
        }

        protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
        {
            // The module name passed to the template is null when the selected directory has no
            // module.
            string template = TemplateFileHelper.GetFilledTemplate_Entity(TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName, FileNameValue);
            this.m_treeItemService.CreateFile(selectedTargetFullName, template);
            return true;
        }
    }
}
