/*
 * Wraps one directory path in three views built at construction: a DirectoryInfo, a content path,
 * and module info created from the path with "Content".
 */
using Microsoft.VisualStudio.PlatformUI;
using System.IO;

namespace ContentExplorer
{
    public class ContentDirectoryInfo
    {
        public DirectoryInfo Info { get; }
        public ContentPathInfo ContentPath { get; }

        public ModuleInfo Module { get; }

        public string FullName => Info.FullName;
        /// <summary>
        /// DirectoryInfo caches this value until Refresh is called.
        /// </summary>
        public bool Exists => Info.Exists;
        public ContentDirectoryInfo(string path)
        {
            Info = new DirectoryInfo(path);
            ContentPath = new ContentPathInfo(path);
            Module = ModuleInfo.Create(path, "Content");
        }
    }
}
