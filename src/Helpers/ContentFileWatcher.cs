/*
 * Watches the folder that holds the open solution and reports file and directory creations,
 * deletions and renames to subscribers in batches. Two watchers cover the whole tree, one for file
 * names and one for directory names. Each raw event passes through a list of path filters. Events
 * that survive are queued in a bundler for their kind, which later raises the public events with
 * all the arguments it has gathered. Watching starts once a solution path is known, either in the
 * constructor or after a solution finishes loading.
 */
using ContentExplorer.Content.Listeners;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ContentExplorer.Helpers
{
    public class ContentFileWatcher : IDisposable
    {
        /// <summary>
        /// Receives every event gathered in one batch, in the order the events were queued.
        /// </summary>
        public delegate void FileSystemEntryChangedHandler(List<FileSystemEventArgs> events);

        /// <summary>
        /// Raised for each file batch just before FileChanged_OnEntryUpdate, and it gets its own
        /// copy of the list.
        /// </summary>
        public event FileSystemEntryChangedHandler FileChanged_BeforeEntryUpdate;
        public event FileSystemEntryChangedHandler FileChanged_OnEntryUpdate;
        /// <summary>
        /// Raised for each batch of directory creations, deletions and renames.
        /// </summary>
        public event FileSystemEntryChangedHandler OnDirectoryChanged;

        private FileSystemWatcher m_fileWatcher;
        private FileSystemWatcher m_directoryWatcher;

        /// <summary>
        /// Write-only switch for both watchers. It stays off unless both paths are non-empty, so
        /// setting true before a solution path is assigned leaves the watchers disabled.
        /// </summary>
        public bool EnableRaisingEvents
        {
            set {
                m_fileWatcher.EnableRaisingEvents = m_directoryWatcher.EnableRaisingEvents = value && (!string.IsNullOrEmpty(m_fileWatcher.Path) && !string.IsNullOrEmpty(m_directoryWatcher.Path));
            }
        }

        /// <summary>
        /// An event is dropped when any filter returns false for its full path. The first entry in
        /// each list is always EventFilter.
        /// </summary>
        private List<Func<string, bool>> m_fileEventFilters = new List<Func<string, bool>>();
        private List<Func<string, bool>> m_directoryEventFilters = new List<Func<string, bool>>();

        private DebounceDispatcher debounceTimer = new DebounceDispatcher();

        /// <summary>
        /// Keyed by the bundle ids used in the event handlers below; looking up any other key would
        /// throw.
        /// </summary>
        private readonly Dictionary<string, IEventBundler> m_eventBundlers = new();

        /// <summary>
        /// fileFilter and directoryFilter are optional extra filters that run after the bin/obj
        /// filter. enable decides whether events start to flow once the solution path is set.
        /// </summary>
        public ContentFileWatcher(Func<string, bool> fileFilter = null, Func<string, bool> directoryFilter = null, bool enable = true)
        {
            m_fileEventFilters.Add(EventFilter);
            m_directoryEventFilters.Add(EventFilter);
            if (fileFilter != null) {
                m_fileEventFilters.Add(fileFilter);
            }

            if (directoryFilter != null) {
                m_directoryEventFilters.Add(directoryFilter);
            }

            m_fileWatcher = new FileSystemWatcher();
            m_fileWatcher.IncludeSubdirectories = true;
            m_fileWatcher.Filter = "";
            // With these notify flags, this watcher reports changes to file names only; the second
            // watcher covers directory names.
            m_fileWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.CreationTime;
            m_fileWatcher.Renamed += OnFileRenamed;
            m_fileWatcher.Deleted += OnFileChangedEvent;
            m_fileWatcher.Created += OnFileChangedEvent;

            m_directoryWatcher = new FileSystemWatcher();
            m_directoryWatcher.IncludeSubdirectories = true;
            m_directoryWatcher.Filter = "";
            m_directoryWatcher.NotifyFilter = NotifyFilters.DirectoryName;
            m_directoryWatcher.Renamed += OnDirectoryRenamed;
            m_directoryWatcher.Created += OnDirectoryChangedEvent;
            m_directoryWatcher.Deleted += OnDirectoryChangedEvent;

            // The bundlers must exist before the watchers are enabled below, because the handlers
            // look them up by key.
            InitializeEventBundlers();

            // With no solution open there is no path to watch yet, so setting the paths and
            // enabling both wait for the load event.
            if (!VisualStudioServiceHandler.IsSolutionOpen())
            {
                SolutionEventsListener solutionEventsListener = new SolutionEventsListener(VisualStudioServiceHandler.Instance.ServiceProvider);
                solutionEventsListener.AfterSolutionLoaded += () => {
                    // The watch root is the directory that contains the solution file, e.g.
                    // src\App for src\App\App.sln.
                    m_fileWatcher.Path = Path.GetDirectoryName(VisualStudioServiceHandler.GetSolutionFullName());
                    m_directoryWatcher.Path = Path.GetDirectoryName(VisualStudioServiceHandler.GetSolutionFullName());
                    EnableRaisingEvents = enable;
                };
            }
            else
            {
                m_fileWatcher.Path = Path.GetDirectoryName(VisualStudioServiceHandler.GetSolutionFullName());
                m_directoryWatcher.Path = Path.GetDirectoryName(VisualStudioServiceHandler.GetSolutionFullName());
                EnableRaisingEvents = enable;
            }
        }

        private void InitializeEventBundlers()
        {
            // Both file events share one 200 ms bundle. Each handler receives a fresh list built
            // from the bundle, with each entry cast back from EventArgs to FileSystemEventArgs.
            m_eventBundlers.Add("FileChangedEventId", new EventBundler<FileSystemEventArgs>(200,
                bundles => {
                    FileChanged_BeforeEntryUpdate?.Invoke(bundles.Select(x => (FileSystemEventArgs)x.Event).ToList());
                    FileChanged_OnEntryUpdate?.Invoke(bundles.Select(x => (FileSystemEventArgs)x.Event).ToList());
                }
            ));
            m_eventBundlers.Add("DirectoryChangedEventId", new EventBundler<FileSystemEventArgs>(200,
                bundles => OnDirectoryChanged?.Invoke(bundles.Select(x => (FileSystemEventArgs)x.Event).ToList())));
        }

        /// <summary>
        /// Rejects any path that has a bin or obj segment with separators on both sides, e.g.
        /// Proj\bin\Debug\a.dll. The bare folder path Proj\bin has no trailing separator, so it
        /// still passes.
        /// </summary>
        private bool EventFilter(string path)
        {
            if (path.Contains($"{Path.DirectorySeparatorChar}bin{Path.DirectorySeparatorChar}") ||
                path.Contains($"{Path.DirectorySeparatorChar}obj{Path.DirectorySeparatorChar}"))
            {
                return false;
            }
            return true;
        }

        private void OnFileRenamed(object sender, RenamedEventArgs e)
        {
            // Ignore the Rename event of old file name "filename.cs~RF4723124c.TMP" that Visual Studio generates while editing documents
            if (e?.OldName?.EndsWith("~") ?? true)
                return;

            // Renames take the same route as creations and deletions. The filters then check
            // FullPath, which is the new name.
            OnFileChangedEvent(sender, e);
        }

        private void OnFileChangedEvent(object sender, FileSystemEventArgs e)
        {
            try
            {
                if (m_fileEventFilters.Any(filter => !filter(e.FullPath)))
                {
                    return;
                }

                // The event is queued together with its sender; subscribers hear about it only
                // when the bundler's timer ticks.
                m_eventBundlers["FileChangedEventId"].Add(sender, e);
            }
            catch (Exception ex)
            {
                // Exceptions from filters or from queuing are reported here rather than escaping
                // to the watcher's thread.
                ExceptionHelper.ReportException(ex);
            }
        }

        private void OnDirectoryRenamed(object sender, RenamedEventArgs e)
        {
            // Directory renames skip the temporary-name check that file renames go through.
            OnDirectoryChangedEvent(sender, e);
        }

        private void OnDirectoryChangedEvent(object sender, FileSystemEventArgs e)
        {
            try
            {
                if (m_directoryEventFilters.Any(filter => !filter(e.FullPath)))
                {
                    return;
                }

                m_eventBundlers["DirectoryChangedEventId"].Add(sender, e);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ReportException(ex);
            }
        }

        /// <summary>
        /// Only the two watchers are disposed; a batch already queued in a bundler can still be
        /// dispatched.
        /// </summary>
        public void Dispose()
        {
            m_fileWatcher.Dispose();
            m_directoryWatcher.Dispose();
        }
    }
}
