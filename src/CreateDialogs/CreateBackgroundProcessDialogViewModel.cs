/*
 * Collects a name for a new background process and, once confirmed, writes one file built from the
 * background-process template into the single chosen content directory.
 */
using System.Runtime.CompilerServices;
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
	public class CreateBackgroundProcessDialogViewModel : CreateDialogSingleTargetViewModelBase
	{
		public CreateBackgroundProcessDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
			: base(treeItemService, targetDirectoryOptions.ContentDirectories)
		{
			FileNameCaption = "New background process name:";
			TitleText = "Create new background process";
			// The directory argument is ignored, so the pattern ending in BackgroundProcess.cs is
			// the same for every target.
			FileNameFormatGetter = x => "{0}BackgroundProcess.cs";
		}

		protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
		{
			// A directory without a module passes null for both the module name and the project,
			// because Module is read with ?..
			string fileContents = TemplateFileHelper.GetFilledTemplate_BackgroundProcess(
				TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName,
				TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject,
				FileNameValue);
			m_treeItemService.CreateFile(selectedTargetFullName, fileContents);
			return true;
		}
	}
}
