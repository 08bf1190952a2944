/*
 * Configures a dialog that creates a card view XML file. The caption and title are set, and on
 * confirm the file is written from the card view template, filled with the selected directory's
 * module name and the typed name.
 */
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
    public class CreateCardViewDialogViewModel : CreateDialogSingleTargetViewModelBase
    {
        public CreateCardViewDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
            : base(treeItemService, targetDirectoryOptions.ContentDirectories)
        {
            FileNameCaption = "New card view name:";
            TitleText = "Create new card view";
            // The pattern ignores the directory argument; with {0} filled by the typed name,
            // "Order" gives "OrderCardView.xml".
            FileNameFormatGetter = (ContentDirectoryInfo x) =>
            {
                return "{0}CardView.xml";
            };
        }


        protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
        {
            // Module may be null, in which case a null module name is passed to the template.
            string fileContents = TemplateFileHelper.GetFilledTemplate_CardView(TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName, FileNameValue);
            m_treeItemService.CreateFile(selectedTargetFullName, fileContents);

            return true;
        }
    }
}
