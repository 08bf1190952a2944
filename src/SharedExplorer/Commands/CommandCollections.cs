using ContentExplorer;
using ContentExplorer.CreateDialogs;
using SharedExplorer.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace SharedExplorer.Commands
{
	/// <summary>
	/// Puts the owners' files on the clipboard after its commands (copy, cut) have run.
	/// </summary>
	public class AddFilesToClipboardCommandCollection : OwnedCommandCollection<IFileEntry>
	{
		protected override void AfterExecute(IEnumerable<IFileEntry> owners)
		{
			var files = new StringCollection();
			files.AddRange(owners.Select(x => x.Info.FullName).ToArray());
			Clipboard.SetFileDropList(files);
		}
	}

	/// <summary>
	/// Asks before deleting the owners' files.
	/// </summary>
	public class DeleteFileCommandCollection : OwnedCommandCollection<IFileEntry>
	{
		protected override bool BeforeExecute(IEnumerable<IFileEntry> owners)
		{
			string text = "Do you want to delete the following files:" + Environment.NewLine +
				string.Join(Environment.NewLine, owners.Select(x => "- " + x.Info.FullName));
			return ViewCreator.ShowDialog(new YesNoDialogViewModel("Delete files?", text));
		}
	}

	/// <summary>
	/// Asks before deleting the folders that the owners stand for.
	/// </summary>
	public class DeleteDirectoryCommandCollection : OwnedCommandCollection<IDirectoryInfoCollection>
	{
		protected override bool BeforeExecute(IEnumerable<IDirectoryInfoCollection> owners)
		{
			string text = "Do you want to delete the following folders with their contents:" + Environment.NewLine +
				string.Join(Environment.NewLine, owners.SelectMany(x => x.ContentDirectories).Select(x => "- " + x.FullName));
			return ViewCreator.ShowDialog(new YesNoDialogViewModel("Delete folders?", text));
		}
	}

	public class PasteFileCommandCollection : OwnedCommandCollection
	{
	}
}
