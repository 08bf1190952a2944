using System.Linq;
using ContentExplorer.Content;

namespace ContentExplorer
{
	/// <summary>
	///     File information that fits with the SVN file structure.
	/// </summary>
	public class ContentFileInfo : IFileEntry
	{
		/// <summary>
		///     The file's name
		/// </summary>
		public string Name => Info.Name;

		/// <summary>
		///     The system's file info
		/// </summary>
		public System.IO.FileInfo Info { get; }

		/// <summary>
		///     Relevant to the module this file belongs to
		/// </summary>
		public ModuleInfo ModuleInfo { get; }

		/// <summary>
		///     Relevant to the content path this file belongs to. Normally, this will be "Content"
		/// </summary>
		public ContentPathInfo ContentPath { get; }

		/// <summary>
		///     Indicates whether the file is ready to be pasted to another place. Used for
		///     some commands like 'Paste'
		/// </summary>
		public bool IsCut { get; set; }

		/// <summary>
		/// Part of the full path that follows the "FenveLioRD" folder, including the file name
		/// </summary>
		public string RelativePath => Info.FullName.Split(new[] { "FenveLioRD" }, System.StringSplitOptions.RemoveEmptyEntries).Last();

		/// <summary>
		///     Initializes file information.
		/// </summary>
		/// <param name="pathAndName">Absolute file path</param>
		/// <param name="fileModuleInfo">Info of file's relevant module</param>
		/// <param name="contentPathInfo">Info of the file's content path</param>
		public ContentFileInfo(string pathAndName, ModuleInfo fileModuleInfo, ContentPathInfo contentPathInfo)
		{
			Info = new System.IO.FileInfo(pathAndName);
			ModuleInfo = fileModuleInfo;
			ContentPath = contentPathInfo;
		}

		/// <summary>
		/// Gets the relevant Directory info for the file
		/// </summary>
		public ContentDirectoryInfo GetDirectoryInfo()
		{
			return new ContentDirectoryInfo(System.IO.Path.GetDirectoryName(Info.FullName));
		}
	}
}
