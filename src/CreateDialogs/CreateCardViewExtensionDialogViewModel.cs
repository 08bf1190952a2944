/*
 * Configures a dialog that creates a card view extension XML file. On confirm it writes the card
 * view extension template, filled with the selected directory's module name and the typed name, to
 * the full path it receives.
 */
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
    public class CreateCardViewExtensionDialogViewModel : CreateDialogSingleTargetViewModelBase
    {
        public CreateCardViewExtensionDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
            : base(treeItemService, targetDirectoryOptions.ContentDirectories)
        {
            FileNameCaption = "New card view extension name:";
            TitleText = "Create new card view extension";
            // The pattern ignores the directory; with {0} filled by the typed name, "Order" gives
            // "OrderCardViewExtension.xml".
            FileNameFormatGetter = (ContentDirectoryInfo x) =>
            {
                return "{0}CardViewExtension.xml";
            };
        }


        protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
        {
            // A directory without a module passes null as the module name.
            string fileContents = TemplateFileHelper.GetFilledTemplate_CardViewExtension(TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName, FileNameValue);
            m_treeItemService.CreateFile(selectedTargetFullName, fileContents);

            return true;
        }
    }
}
