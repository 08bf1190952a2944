/*
 * Creates an XML dialog view from the dialog-view template in the single chosen content directory.
 * The file is named after the entered name with DialogView.xml appended.
 */
using System.Runtime.CompilerServices;
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
	public class CreateViewDialogViewModel : CreateDialogSingleTargetViewModelBase
	{
		public CreateViewDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
			: base(treeItemService, targetDirectoryOptions.ContentDirectories)
		{
			FileNameCaption = "New dialog view:";
			TitleText = "Create new dialog view";
			FileNameFormatGetter = x => "{0}DialogView.xml";
		}

		protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
		{
			// Only the module name and the entered name are passed. Dialog views have no project
			// slot.
			string fileContents = TemplateFileHelper.GetFilledTemplate_DialogView(TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName, FileNameValue);
			m_treeItemService.CreateFile(selectedTargetFullName, fileContents);
			return true;
		}
	}
}
