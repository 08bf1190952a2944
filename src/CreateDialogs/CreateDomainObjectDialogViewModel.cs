/*
 * Creates a domain object source file from the domain object template. The file is named exactly
 * as entered and goes in a directory whose project name contains Interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
	public class CreateDomainObjectDialogViewModel : CreateDialogSingleTargetViewModelBase
	{
		public CreateDomainObjectDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
			: base(treeItemService, targetDirectoryOptions.ContentDirectories)
		{
			FileNameCaption = "New domain object name:";
			TitleText = "Create new domain object";
			FileNameFormatGetter = x => "{0}.cs";
		}

		public override IEnumerable<ContentDirectoryInfo> TargetDirectoryOptionsFilter(List<ContentDirectoryInfo> source)
		{
			// This is a substring test, so a project such as ClientServerInterface qualifies. The
			// == true comparison turns a missing module or project, which yields null, into
			// exclusion.
			return source.Where(x => x.Module?.ModuleProject?.Contains("Interface") == true);
		}

		protected override bool ExecuteYesCommand(object parameter, string selectedTargetFullName)
		{
			// The filler also writes a fully lowercased copy of the name wherever the template has
			// the lowercase name token.
			string fileContents = TemplateFileHelper.GetFilledTemplate_DomainObject(
				TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName,
				TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject,
				FileNameValue);
			m_treeItemService.CreateFile(selectedTargetFullName, fileContents);
			return true;
		}
	}
}
