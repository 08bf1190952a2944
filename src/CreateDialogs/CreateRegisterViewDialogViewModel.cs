/*
 * Creates an XML register view from the register-view template in the single chosen content
 * directory. The file is named after the entered name with RegisterView.xml appended.
 */
using System.Runtime.CompilerServices;
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
	public class CreateRegisterViewDialogViewModel : CreateDialogSingleTargetViewModelBase
	{
		public CreateRegisterViewDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
			: base(treeItemService, targetDirectoryOptions.ContentDirectories)
		{
			FileNameCaption = "New register view name:";
			TitleText = "Create new register view";
			FileNameFormatGetter = x => "{0}RegisterView.xml";
		}

		protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
		{
			// Register views take only the module name and the entered name. The project is not
			// passed, so any project token in the template stays untouched.
			string fileContents = TemplateFileHelper.GetFilledTemplate_RegisterView(TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName, FileNameValue);
			m_treeItemService.CreateFile(selectedTargetFullName, fileContents);
			return true;
		}
	}
}
