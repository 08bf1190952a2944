using ContentExplorer;
using SharedExplorer.Commands.Base;
using System.Diagnostics;

namespace SharedExplorer.Commands.UpdateTreeItemCommands
{
	public class OpenFileCommand : FileEntryCommandBase<IFileEntry>
	{
		public OpenFileCommand(IFileEntry owner) : base(owner)
		{
		}

		public override void Execute()
		{
			VisualStudioServiceHandler.OpenDocument(TypedOwner.Info.FullName);
		}
	}

	/// <summary>
	/// Opens Windows Explorer with the file selected.
	/// </summary>
	public class OpenContainingFolderCommand : FileEntryCommandBase<IFileEntry>
	{
		public OpenContainingFolderCommand(IFileEntry owner) : base(owner)
		{
		}

		public override void Execute()
		{
			Process.Start("explorer.exe", $"/select,\"{TypedOwner.Info.FullName}\"");
		}
	}
}
