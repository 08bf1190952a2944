using ContentExplorer;
using System.Linq;

namespace SharedExplorer.Commands.Base
{
	/// <summary>
	/// Command of a file node; it can run while the owner's file exists.
	/// </summary>
	public abstract class FileEntryCommandBase<T> : OwnedCommand<T> where T : IFileEntry
	{
		protected FileEntryCommandBase(T owner) : base(owner)
		{
		}

		public override bool CanExecute()
		{
			CanNotExecuteReason = TypedOwner.Info?.Exists == true ? null : "File does not exist";
			return CanNotExecuteReason == null;
		}
	}

	/// <summary>
	/// Command of a folder node; it can run while the owner has linked folders and all of them exist.
	/// </summary>
	public abstract class DirectoryInfoCollectionCommandBase<T> : OwnedCommand<T> where T : IDirectoryInfoCollection
	{
		protected DirectoryInfoCollectionCommandBase(T owner) : base(owner)
		{
		}

		public override bool CanExecute()
		{
			if ((TypedOwner.ContentDirectories?.Count ?? 0) == 0)
			{
				CanNotExecuteReason = "Command does not have linked directories";
			}
			else
			{
				CanNotExecuteReason = TypedOwner.ContentDirectories.All(x => x.Exists) ? null : "Directory does not exist";
			}

			return CanNotExecuteReason == null;
		}
	}
}
