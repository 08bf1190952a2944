/*
 * Collects a name for a new task manager and, once confirmed, writes one file built from the
 * task-manager template into the single chosen content directory.
 */
using System.Runtime.CompilerServices;
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
	public class CreateTaskManagerDialogViewModel : CreateDialogSingleTargetViewModelBase
	{
		public CreateTaskManagerDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
			: base(treeItemService, targetDirectoryOptions.ContentDirectories)
		{
			FileNameCaption = "New task manager name:";
			TitleText = "Create new task manager";
			// The directory argument is ignored, so every target gets a name ending in
			// TaskManager.cs.
			FileNameFormatGetter = x => "{0}TaskManager.cs";
		}

		protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
		{
			// A directory without a module passes null for both the module name and the project.
			string fileContents = TemplateFileHelper.GetFilledTemplate_TaskManager(
				TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName,
				TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject,
				FileNameValue);
			m_treeItemService.CreateFile(selectedTargetFullName, fileContents);
			return true;
		}
	}
}
