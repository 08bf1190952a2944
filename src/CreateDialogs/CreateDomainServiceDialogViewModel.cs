/*
 * Collects a name for a new domain service and, once confirmed, writes one file built from the
 * domain-service template into the single chosen content directory.
 */
using System.Runtime.CompilerServices;
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
	public class CreateDomainServiceDialogViewModel : CreateDialogSingleTargetViewModelBase
	{
		public CreateDomainServiceDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
			: base(treeItemService, targetDirectoryOptions.ContentDirectories)
		{
			FileNameCaption = "New domain service name:";
			TitleText = "Create new domain service";
			// The directory argument is ignored, so every target gets a name ending in
			// DomainService.cs.
			FileNameFormatGetter = x => "{0}DomainService.cs";
		}

		protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
		{
			// A directory without a module passes null for both the module name and the project.
			string fileContents = TemplateFileHelper.GetFilledTemplate_DomainService(
				TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName,
				TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject,
				FileNameValue);
			m_treeItemService.CreateFile(selectedTargetFullName, fileContents);
			return true;
		}
	}
}
