/*
 * Collects a name for a new application service and, once confirmed, writes one file built from
 * the application-service template into the single chosen content directory.
 */
using System.Runtime.CompilerServices;
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
	public class CreateApplicationServiceDialogViewModel : CreateDialogSingleTargetViewModelBase
	{
		public CreateApplicationServiceDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
			: base(treeItemService, targetDirectoryOptions.ContentDirectories)
		{
			TitleText = "Create new application service";
			FileNameCaption = "New application service name:";
			// The lambda ignores the directory it is given, so every target gets the same pattern
			// ending in ApplicationService.cs.
			FileNameFormatGetter = x => "{0}ApplicationService.cs";
		}

		protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
		{
			// Module is read with ?., so a directory without a module passes null for both the
			// module name and the project to the template filler.
			string fileContents = TemplateFileHelper.GetFilledTemplate_ApplicationService(
				TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName,
				TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject,
				FileNameValue);
			m_treeItemService.CreateFile(selectedTargetFullName, fileContents);
			return true;
		}
	}
}
