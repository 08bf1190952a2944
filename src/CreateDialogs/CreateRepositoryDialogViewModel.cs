/*
 * Collects a name for a new repository and, once confirmed, writes one file built from the
 * repository template into the single chosen content directory.
 */
using System.Runtime.CompilerServices;
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
	public class CreateRepositoryDialogViewModel : CreateDialogSingleTargetViewModelBase
	{
		public CreateRepositoryDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
			: base(treeItemService, targetDirectoryOptions.ContentDirectories)
		{
			FileNameCaption = "New repository name:";
			TitleText = "Create new repository";
			// The directory argument is ignored, so every target gets a name ending in
			// Repository.cs.
			FileNameFormatGetter = x => "{0}Repository.cs";
		}

		protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
		{
			// A directory without a module passes null for both the module name and the project.
			string fileContents = TemplateFileHelper.GetFilledTemplate_Repository(
				TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName,
				TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject,
				FileNameValue);
			m_treeItemService.CreateFile(selectedTargetFullName, fileContents);
			return true;
		}
	}
}
