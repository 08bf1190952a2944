using ContentExplorer;
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;

namespace SharedExplorer
{
	/// <summary>
	/// File node of the tree. Folder entries of the content are items too: they are never listed,
	/// but they make their folder a node.
	/// </summary>
	public class TreeFileItemViewModel : TreeItemViewModelBase, IFileEntry, ICuttable, IGroupItem
	{
		private ContentFileInfo m_contentFileInfo;

		public TreeFileItemViewModel(ContentFileInfo contentFileInfo)
		{
			m_contentFileInfo = contentFileInfo;
		}

		public FileInfo Info => m_contentFileInfo.Info;

		public bool IsCut
		{
			get => m_contentFileInfo.IsCut;
			set
			{
				m_contentFileInfo.IsCut = value;
				RaisePropertyChanged(nameof(IsCut));
			}
		}

		public ContentPathInfo ContentPath => m_contentFileInfo.ContentPath;
		public ModuleInfo ModuleInfo => m_contentFileInfo.ModuleInfo;
		public string FileExtension => Info.Extension;

		/// <summary>
		/// The folder of the file, or the folder itself for a folder entry.
		/// </summary>
		public string DirectoryPath => ContentPath.FullPath;
		public string FullPath => Info.FullName;

		public override string DisplayName => Info.Name;
		public override string TypeDisplayName => "File";

		public List<IGroupResult> Parents { get; } = new List<IGroupResult>();

		public ICommand RenameFileCommand { get; set; }

		public override void Show()
		{
			Parents.ForEach(ExpandUpwards);
		}
	}
}
