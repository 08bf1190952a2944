/*
 * Creates a database object source file from the DB object template in a Server or ServerDatabase
 * directory. In the file name, the entered name is prefixed with Db.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
	public class CreateDBObjectDialogViewModel : CreateDialogSingleTargetViewModelBase
	{
		public CreateDBObjectDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
			: base(treeItemService, targetDirectoryOptions.ContentDirectories)
		{
			FileNameCaption = "New database object name:";
			TitleText = "Create new database object";
			// With Order in the {0} slot, the file name reads DbOrder.cs.
			FileNameFormatGetter = x => "Db{0}.cs";
		}

		public override IEnumerable<ContentDirectoryInfo> TargetDirectoryOptionsFilter(List<ContentDirectoryInfo> source)
		{
			// This is an exact, case-sensitive match on the project name. Directories without a
			// module never qualify.
			return source.Where(x => x.Module?.ModuleProject == "Server" || x.Module?.ModuleProject == "ServerDatabase");
		}

		protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
		{
			string fileContents = TemplateFileHelper.GetFilledTemplate_DBObject(
				TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName,
				TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject,
				FileNameValue);
			m_treeItemService.CreateFile(selectedTargetFullName, fileContents);
			return true;
		}
	}
}
