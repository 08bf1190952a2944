/*
 * Configures a dialog that creates a register view extension XML file. On confirm it writes the
 * matching template, filled with the selected directory's module name and the typed name, to the
 * full path it receives.
 */
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
    public class CreateRegisterViewExtensionDialogViewModel : CreateDialogSingleTargetViewModelBase
    {
        public CreateRegisterViewExtensionDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
            : base(treeItemService, targetDirectoryOptions.ContentDirectories)
        {
            FileNameCaption = "New register view extension name:";
            TitleText = "Create new register view extension";
            // The pattern ignores the directory; with {0} filled by the typed name, "Order" gives
            // "OrderRegisterViewExtension.xml".
            FileNameFormatGetter = (ContentDirectoryInfo x) =>
            {
                return "{0}RegisterViewExtension.xml";
            };
        }

        protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
        {
            // A directory without a module passes null as the module name.
            string fileContents = TemplateFileHelper.GetFilledTemplate_RegisterViewExtension(TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName, FileNameValue);
            m_treeItemService.CreateFile(selectedTargetFullName, fileContents);

            return true;
        }
    }
}
