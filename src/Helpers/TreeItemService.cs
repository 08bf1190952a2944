using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace ContentExplorer.Helpers
{
    /// <summary>
    /// The content files and folders of the solution: every entry below a module project's Content folder
    /// (…/FenveLioRD/Module[s]/&lt;Module&gt;/&lt;Project&gt;/Content/…), bin, obj and dot folders left out.
    /// Follows the disk through a <see cref="ContentFileWatcher"/> when asked to.
    /// </summary>
    public class TreeItemService
    {
        public class ItemRefreshedData
        {
            public string OldFullPath { get; }
            public ContentFileInfo RefreshedItem { get; }

            public ItemRefreshedData(string oldFullPath, ContentFileInfo refreshedItem)
            {
                OldFullPath = oldFullPath;
                RefreshedItem = refreshedItem;
            }
        }

        public event Action<Task> ItemCollectionRefreshing;
        public event Action<List<ContentFileInfo>> ItemAdded;
        public event Action<List<string>> ItemRemoved;
        public event Action<List<ItemRefreshedData>> ItemsRefreshed;
        public event ContentFileWatcher.FileSystemEntryChangedHandler OnFileChangedBeforeEntryUpdate;

        private static readonly string[] m_moduleFolders = new[] { "Module", "Modules" }
            .Select(x => Path.Combine("FenveLioRD", x) + Path.DirectorySeparatorChar).ToArray();

        private readonly string m_rootPath;
        private readonly ContentFileWatcher m_fileWatcher;
        private readonly object m_lock = new object();
        private Dictionary<string, ContentFileInfo> m_entries = new Dictionary<string, ContentFileInfo>(StringComparer.OrdinalIgnoreCase);
        private Task m_fetch = Task.CompletedTask;

        public TreeItemService(string solutionFullName, bool watchFiles)
        {
            m_rootPath = Path.GetDirectoryName(solutionFullName);

            if (watchFiles)
            {
                m_fileWatcher = new ContentFileWatcher();
                m_fileWatcher.FileChanged_BeforeEntryUpdate += events => OnFileChangedBeforeEntryUpdate?.Invoke(events);
                m_fileWatcher.FileChanged_OnEntryUpdate += OnFileSystemChanged;
                m_fileWatcher.OnDirectoryChanged += OnFileSystemChanged;
            }

            FetchFiles();
        }

        public IEnumerable<string> ModulePaths => GetAllItems().Select(x => x.ModuleInfo.ModulePath).Distinct();
        public IEnumerable<string> ModuleProjects => GetAllItems().Select(x => x.ModuleInfo.ModuleProject).Distinct();

        /// <summary>
        /// Scans the solution folder on a background task, after any earlier scan; <see cref="ItemCollectionRefreshing"/>
        /// hands the task on at once.
        /// </summary>
        public void FetchFiles()
        {
            Task task = m_fetch = m_fetch.ContinueWith(_ =>
            {
                var entries = Scan(m_rootPath).ToDictionary(x => x.Info.FullName, StringComparer.OrdinalIgnoreCase);
                lock (m_lock)
                {
                    m_entries = entries;
                }
            }, TaskScheduler.Default);

            ItemCollectionRefreshing?.Invoke(task);
        }

        public List<ContentFileInfo> GetAllItems()
        {
            lock (m_lock)
            {
                return m_entries.Values.ToList();
            }
        }

        public ContentFileInfo GetItem(string path)
        {
            lock (m_lock)
            {
                return m_entries.TryGetValue(path, out ContentFileInfo entry) ? entry : null;
            }
        }

        /// <summary>
        /// True for an existing file that is one of the entries.
        /// </summary>
        public bool ValidateFilePath(string path)
        {
            return File.Exists(path) && GetItem(path) != null;
        }

        public void CreateFile(string fullName, string contents)
        {
            File.WriteAllText(fullName, contents);
        }

        public void CreateFolder(IEnumerable<string> parentFolders, string name)
        {
            foreach (string parentFolder in parentFolders)
            {
                Directory.CreateDirectory(Path.Combine(parentFolder, name));
            }
        }

        public void Copy(string path, FileInfo target)
        {
            Copy(path, target.DirectoryName);
        }

        /// <summary>
        /// Copies the file into the folder; fails rather than overwrite an existing file.
        /// </summary>
        public void Copy(string path, string folderFullName)
        {
            File.Copy(path, Path.Combine(folderFullName, Path.GetFileName(path)), false);
        }

        /// <summary>
        /// Renames the file, keeping its extension.
        /// </summary>
        public void Rename(FileInfo file, string newName)
        {
            file.MoveTo(Path.Combine(file.DirectoryName, newName + file.Extension));
        }

        public void Rename(IEnumerable<DirectoryInfo> directories, string newName)
        {
            foreach (DirectoryInfo directory in directories.ToList())
            {
                directory.MoveTo(Path.Combine(directory.Parent.FullName, newName));
            }
        }

        public void Delete(FileInfo file)
        {
            file.Delete();
        }

        public void Delete(DirectoryInfo directory)
        {
            directory.Delete(true);
        }

        public void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// An entry that is cut but no longer on the clipboard's file list is no longer cut.
        /// </summary>
        public void OnClipboardChanged()
        {
            var clipboardFiles = Clipboard.GetFileDropList().Cast<string>().ToList();
            var uncut = GetAllItems().Where(x => x.IsCut && !clipboardFiles.Contains(x.Info.FullName, StringComparer.OrdinalIgnoreCase)).ToList();
            uncut.ForEach(x => x.IsCut = false);

            if (uncut.Any())
            {
                ItemsRefreshed?.Invoke(uncut.Select(x => new ItemRefreshedData(x.Info.FullName, x)).ToList());
            }
        }

        /// <summary>
        /// Whether the path lies below a module project's Content folder, outside bin, obj and dot folders.
        /// </summary>
        private static bool IsContentPath(string path)
        {
            string[] parts = path.SplitKeepDelimiter(m_moduleFolders);
            if (parts.Length != 3)
            {
                return false;
            }

            string[] below = parts[2].Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            return below.Length > 3 && below[2] == "Content" && !below.Any(x => x == "bin" || x == "obj" || x.StartsWith("."));
        }

        private static ContentFileInfo CreateEntry(string path)
        {
            string folder = Directory.Exists(path) ? path : Path.GetDirectoryName(path);
            return new ContentFileInfo(path, ModuleInfo.Create(path), new ContentPathInfo(folder));
        }

        private static List<ContentFileInfo> Scan(string directory)
        {
            var entries = new List<ContentFileInfo>();
            if (!Directory.Exists(directory))
            {
                return entries;
            }

            foreach (string path in Directory.GetFileSystemEntries(directory))
            {
                if (IsContentPath(path))
                {
                    entries.Add(CreateEntry(path));
                }

                string name = Path.GetFileName(path);
                if (Directory.Exists(path) && name != "bin" && name != "obj" && !name.StartsWith("."))
                {
                    entries.AddRange(Scan(path));
                }
            }

            return entries;
        }

        private static bool IsAtOrBelow(string path, string folder)
        {
            return path.Equals(folder, StringComparison.OrdinalIgnoreCase)
                || path.StartsWith(folder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Brings the entries up to the watcher's events and raises ItemAdded, ItemRemoved and ItemsRefreshed.
        /// A folder event counts for the folder and everything below it.
        /// </summary>
        private void OnFileSystemChanged(List<FileSystemEventArgs> events)
        {
            var added = new List<ContentFileInfo>();
            var removed = new List<string>();
            var refreshed = new List<ItemRefreshedData>();

            lock (m_lock)
            {
                foreach (FileSystemEventArgs e in events)
                {
                    string oldPath = e is RenamedEventArgs renamed ? renamed.OldFullPath : e.FullPath;
                    List<string> oldEntries = e.ChangeType == WatcherChangeTypes.Created
                        ? new List<string>()
                        : m_entries.Keys.Where(x => IsAtOrBelow(x, oldPath)).ToList();

                    foreach (string oldEntry in oldEntries)
                    {
                        m_entries.Remove(oldEntry);
                        string newEntry = e.FullPath + oldEntry.Substring(oldPath.Length);
                        if (e.ChangeType == WatcherChangeTypes.Renamed && IsContentPath(newEntry))
                        {
                            m_entries[newEntry] = CreateEntry(newEntry);
                            refreshed.Add(new ItemRefreshedData(oldEntry, m_entries[newEntry]));
                        }
                        else
                        {
                            removed.Add(oldEntry);
                        }
                    }

                    if (e.ChangeType == WatcherChangeTypes.Deleted || oldEntries.Any())
                    {
                        continue;
                    }

                    var newEntries = Scan(e.FullPath);
                    if (IsContentPath(e.FullPath) && (File.Exists(e.FullPath) || Directory.Exists(e.FullPath)))
                    {
                        newEntries.Insert(0, CreateEntry(e.FullPath));
                    }

                    foreach (ContentFileInfo entry in newEntries.Where(x => !m_entries.ContainsKey(x.Info.FullName)))
                    {
                        m_entries[entry.Info.FullName] = entry;
                        added.Add(entry);
                    }
                }
            }

            if (removed.Any())
            {
                ItemRemoved?.Invoke(removed);
            }

            if (added.Any())
            {
                ItemAdded?.Invoke(added);
            }

            if (refreshed.Any())
            {
                ItemsRefreshed?.Invoke(refreshed);
            }
        }
    }
}
