/*
 * Creates a card view model extension file and picks a client or a server template based on the
 * project of the selected directory. Only Server and Client directories are offered as targets,
 * and both use the same file name pattern.
 */
using ContentExplorer.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace ContentExplorer.CreateDialogs
{
	public class CreateCardViewModelExtensionDialogViewModel : CreateDialogSingleTargetViewModelBase
	{
		public CreateCardViewModelExtensionDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
			: base(treeItemService, targetDirectoryOptions.ContentDirectories)
		{
			FileNameCaption = "New card view model extension name:";
			TitleText = "Create new card view model extension";
			FileNameFormatGetter = x => "{0}CardViewModelExtension.cs";
		}

		/// <summary>
		/// Keeps only directories whose module project is exactly Server or Client. Directories
		/// without a module drop out because a null project never equals either string.
		/// </summary>
		public override IEnumerable<ContentDirectoryInfo> TargetDirectoryOptionsFilter(List<ContentDirectoryInfo> source)
		{
			return source.Where(x => x.Module?.ModuleProject == "Server" || x.Module?.ModuleProject == "Client");
		}

		protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
		{
			// Client gets the dynamic card view model extension template and Server gets the
			// behavior extension template. With any other project neither branch runs, so nothing
			// is written, but true is still returned.
			if (TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject == "Client")
			{
				string fileContents = TemplateFileHelper.GetFilledTemplate_ClientDynamicCardViewModelExtension(
					TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName,
					TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject,
					FileNameValue);
				m_treeItemService.CreateFile(selectedTargetFullName, fileContents);
			}
			else if (TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject == "Server")
			{
				string fileContents = TemplateFileHelper.GetFilledTemplate_ServerCardViewModelBehaviorExtension(
					TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName,
					TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject,
					FileNameValue);
				m_treeItemService.CreateFile(selectedTargetFullName, fileContents);
			}

			return true;
		}
	}
}
