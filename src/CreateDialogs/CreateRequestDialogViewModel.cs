/*
 * Creates request and request handler files, one per selected target directory. For each target it
 * picks the request template or the handler template from the file name generated for that target.
 * The radio button value, Command by default, sets both the file name suffix and the template
 * suffix. GenerateResponse switches both templates to their variants that include a response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ContentExplorer.Helpers;

namespace ContentExplorer.CreateDialogs
{
	public class CreateRequestDialogViewModel : CreateDialogMultiTargetViewModelBase
	{
		private string m_selectedRadioButton;
		public string SelectedRadioButton
		{
			get
			{
				return m_selectedRadioButton;
			}
			set
			{
				// Assigning null keeps the previous selection. Change notification is raised for
				// TextListModel, not for this property.
				m_selectedRadioButton = value ?? m_selectedRadioButton;
				RaisePropertyChanged(nameof(TextListModel));
			}
		}

		/// <summary>
		/// Forwarded unchanged to both template fillers, where true selects the WithResponse
		/// template files.
		/// </summary>
		public bool GenerateResponse { get; set; }

		public CreateRequestDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
			: base(treeItemService, targetDirectoryOptions.ContentDirectories)
		{
			FileNameCaption = "New request handler name:";
			TitleText = "Create new request handler";
			SelectedRadioButton = "Command";
			FileNameFormatGetter = DeduceFileNameFormat;
		}

		public override IEnumerable<ContentDirectoryInfo> TargetDirectoryOptionsFilter(List<ContentDirectoryInfo> source)
		{
			// Offers directories whose project contains ClientServerInterface or is exactly
			// Server. A directory without a module is excluded through the ?? false fallback.
			return source.Where(x => (x.Module?.ModuleProject.Contains("ClientServerInterface") ?? false) || x.Module?.ModuleProject == "Server");
		}

		private string DeduceFileNameFormat(ContentDirectoryInfo selectedDir)
		{
			// A project containing Client, or a directory without a module (through ?? true), gets
			// the bare request name; anything else gets Handler added. For example, with Command
			// selected, a ClientServerInterface target gives {0}Command.cs and a Server target
			// gives {0}CommandHandler.cs.
			if (selectedDir.Module?.ModuleProject.Contains("Client") ?? true)
				return "{0}" + SelectedRadioButton + ".cs";
			else
				return "{0}" + SelectedRadioButton + "Handler.cs";
		}

		protected override bool ExecuteYesCommand(object parameter, List<SelectedTarget> selectedTargets)
		{
			foreach (var selectedTarget in selectedTargets)
			{
				string fileContents;
				// The Handler.cs ending produced by DeduceFileNameFormat is what sends a target to
				// the handler template. Every other target gets the plain request template.
				if (selectedTarget.FullName.EndsWith("Handler.cs"))
				{
					fileContents = TemplateFileHelper.GetFilledTemplate_RequestHandler(
						selectedTarget.DirectoryInfo.Module?.ModuleName,
						selectedTarget.DirectoryInfo.Module?.ModuleProject,
						FileNameValue, SelectedRadioButton, GenerateResponse);
				}
				else
				{
					fileContents = TemplateFileHelper.GetFilledTemplate_Request(
						selectedTarget.DirectoryInfo.Module?.ModuleName,
						selectedTarget.DirectoryInfo.Module?.ModuleProject,
						FileNameValue, SelectedRadioButton, GenerateResponse);
				}
				m_treeItemService.CreateFile(selectedTarget.FullName, fileContents);
			}
			return true;
		}
	}
}
