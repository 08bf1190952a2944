using System.IO;
using System.Linq;

namespace ContentExplorer
{
	/// <summary>
	/// Path of a Content/ContentLegacy? folder and the containing file/folder path.
	/// </summary>
	public class ContentPathInfo
	{
		/// <summary>
		/// Full path of the Content/ContentLegacy? folder, <see cref="ContentFileInfo.Info"/>.FullName phrase.
		/// </summary>
		public string FullPath { get; }
		/// <summary>
		/// Path relative to module folder, starting with "Content/..."
		/// </summary>
		public string RelativeContentPath { get; }
		public string DirName { get; }

		/// <summary>
		/// Path parts, excluding file/folder name
		/// </summary>
		public string[] ContentPathParts => RelativeContentPath.Split(new[] { Path.DirectorySeparatorChar }, System.StringSplitOptions.RemoveEmptyEntries);

		public ContentPathInfo(string path)
		{
			FullPath = path;
			RelativeContentPath = $"Content{FullPath.Split(new[] { "Content" }, System.StringSplitOptions.None).Last()}";
			var dirInfo = new DirectoryInfo(path);
			DirName = dirInfo.Name;
		}

		public override string ToString()
		{
			return DirName;
		}
	}
}
