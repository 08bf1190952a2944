/*
 * Dialog view model that writes one new entity extension XML file from a filled template into a
 * single target directory, which the base class limits to Server project directories.
 */
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
    /// <summary>
    /// View model for the create entity extension dialog
    /// </summary>
    public class CreateEntityExtensionDialogViewModel : CreateDialogSingleTargetViewModelBase
    {
        public CreateEntityExtensionDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
            : base(treeItemService, targetDirectoryOptions.ContentDirectories)
        {
            TitleText = "Create new entity extension";

            FileNameCaption = "New entity extension name:";

            // The directory argument is ignored, so an entered name of Order gives
            // OrderExtension.xml.
            FileNameFormatGetter = (x) => "{0}Extension.xml";
        }

        protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
        {
            // Reads the name through FileInputModel directly, the same value FileNameValue
            // exposes; the module name is null when the selected directory has no module.
            string template = TemplateFileHelper.GetFilledTemplate_EntityExtension(TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName, FileInputModel.FileNameValue);
            this.m_treeItemService.CreateFile(selectedTargetFullName, template);
            return true;
        }
    }
}
