/*
 * Creates a tests file from the tests template, named exactly as entered. Only directories whose
 * project is exactly Tests are offered as targets.
 */
using ContentExplorer.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace ContentExplorer.CreateDialogs
{
	public class CreateTestsDialogViewModel : CreateDialogSingleTargetViewModelBase
	{
		public CreateTestsDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
			: base(treeItemService, targetDirectoryOptions.ContentDirectories)
		{
			FileNameCaption = "New tests file name:";
			TitleText = "Create new tests file";
			FileNameFormatGetter = x => "{0}.cs";
		}

		public override IEnumerable<ContentDirectoryInfo> TargetDirectoryOptionsFilter(List<ContentDirectoryInfo> source)
		{
			// This is an exact, case-sensitive comparison. Directories without a module or with
			// any other project are dropped.
			return source.Where(x => x.Module?.ModuleProject == "Tests");
		}

		protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
		{
			// Passes MainModule rather than ModuleName, so the template's module token is filled
			// from that property.
			string fileContents = TemplateFileHelper.GetFilledTemplate_Tests(
				TargetPathModel.SelectedDirectoryInfo.Module?.MainModule,
				TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject,
				FileNameValue);
			m_treeItemService.CreateFile(selectedTargetFullName, fileContents);
			return true;
		}
	}
}
