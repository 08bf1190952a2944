/*
 * Configures a dialog that creates a C# order option file. On confirm it writes the order option
 * template, filled with the selected directory's module name, module project and typed name, to
 * the full path it receives.
 */
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
    public class CreateOrderOptionDialogViewModel : CreateDialogSingleTargetViewModelBase
    {
        public CreateOrderOptionDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
            : base(treeItemService, targetDirectoryOptions.ContentDirectories)
        {
            FileNameCaption = "New order option name:";
            TitleText = "Create new order option";
            // The pattern ignores the directory; with {0} filled by the typed name, "Price" gives
            // "PriceOrderOption.cs".
            FileNameFormatGetter = (ContentDirectoryInfo x) =>
            {
                return "{0}OrderOption.cs";
            };
        }

        protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
        {
            // Both module values come through the null-conditional operator, so a directory
            // without a module passes null for each.
            string fileContents = TemplateFileHelper.GetFilledTemplate_OrderOption(TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName, TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject, FileNameValue);
            m_treeItemService.CreateFile(selectedTargetFullName, fileContents);

            return true;
        }
    }
}
