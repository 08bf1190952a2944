/*
 * Presents the content files supplied by TreeItemService as a filterable, sortable tree of
 * directory groups and keeps that tree in step with the service. Service events for added,
 * removed, refreshed and reloaded files update the flat m_fileItems list under m_fileItemsLock.
 * Most of these changes then go through RegroupTree, which filters that list by search text and
 * selected modules, hands it to the chosen grouper pipeline, sorts the resulting TreeTopDir and
 * restores earlier expansion and selection through TreeItemState. The context menu is built on
 * demand from the commands attached to each selected item. Toolbar buttons drive refetching,
 * expanding and collapsing, and syncing with the active editor, and Dispose detaches every handler
 * the class attached.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using EnvDTE;
using EnvDTE80;
using System.Windows;
using System.Collections.ObjectModel;
using SharedExplorer;
using SharedExplorer.FileGrouper;
using ContentExplorer.Content.Constants;
using ContentExplorer.Commands;
using SharedExplorer.Sorters;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using ContentExplorer.Content.Model;
using ContentExplorer.Helpers;
using SharedExplorer.Content.Searches;
using ContentExplorer.CreateDialogs;
using SharedExplorer.FileFilter;
using SharedExplorer.Helpers;
using Task = System.Threading.Tasks.Task;
using Window = EnvDTE.Window;
using static SharedExplorer.Helpers.TreeStructureHelper;
using static ContentExplorer.Helpers.TreeItemService;

namespace ContentExplorer.ViewModel
{
    public class ContentExplorerTreeViewModel : ViewModelBase, ISearchHandler, IDisposable
    {
        /// <summary>
        /// Shared across instances, so each new view model takes the next number as its VMId,
        /// starting at 0.
        /// </summary>
        private static int lastId = 0;
        public int VMId { get; } = lastId++;
        private readonly TreeItemService m_treeItemService;
        /// <summary>
        /// Every read or write of m_fileItems in this class happens while holding this lock.
        /// </summary>
        private object m_fileItemsLock = new object();
        /// <summary>
        /// Flat list of file view models that the tree is built from; it is changed in place rather
        /// than replaced, because the Default grouper pipeline is given this same list object in
        /// ResetItems.
        /// </summary>
        private List<TreeFileItemViewModel> m_fileItems = new List<TreeFileItemViewModel>();
        /// <summary>
        /// Recomputed on every read from whatever TreeTopDir currently holds, so it always reflects
        /// the latest grouping rather than a stored snapshot.
        /// </summary>
        private List<TreeDirectoryItemViewModel<TreeFileItemViewModel>> m_directoryItems => GetAllGroups<TreeDirectoryItemViewModel<TreeFileItemViewModel>>(TreeTopDir);
        private LoadingUIHandler m_loadingUIHandler = new LoadingUIHandler();
        private WindowEvents m_windowEvents;
        /// <summary>
        /// Returns a new list combining files and current directory groups, taken under the lock so
        /// callers can enumerate it while service events change m_fileItems.
        /// </summary>
        private List<TreeItemViewModelBase> m_allItems
        {
            get
            {
                lock (m_fileItemsLock)
                {
                    List<TreeItemViewModelBase> all = new List<TreeItemViewModelBase>(m_fileItems);
                    all.AddRange(m_directoryItems);
                    return all;
                }
            }
        }

        public Dictionary<string, TreeFileItemGrouperPipelineBase> GroupOptions { get; } = new Dictionary<string, TreeFileItemGrouperPipelineBase>();
        private ObservableCollection<SelectableObjComboBox> m_moduleOptions = new ObservableCollection<SelectableObjComboBox>();
        private IEnumerable<SelectableObjComboBox> m_selectedModuleFilters = new List<SelectableObjComboBox>();
        /// <summary>
        /// The first entry, Name, becomes the default sort in ResetItems when none is chosen yet;
        /// each option pairs a file comparer with a matching directory comparer.
        /// </summary>
        public ObservableCollection<SortOption<TreeFileItemViewModel, TreeDirectoryItemViewModel<TreeFileItemViewModel>>>
            SortOptions { get; } = new ObservableCollection<SortOption<TreeFileItemViewModel, TreeDirectoryItemViewModel<TreeFileItemViewModel>>>
            {
                new SortOption<TreeFileItemViewModel, TreeDirectoryItemViewModel<TreeFileItemViewModel>>("Name", new TreeFileItemNameComparer(), new TreeDirectoryItemNameComparer()),
                new SortOption<TreeFileItemViewModel, TreeDirectoryItemViewModel<TreeFileItemViewModel>>("Module", new TreeFileItemModuleThenNameComparer(), new TreeDirectoryItemModuleThenNameComparer()),
                new SortOption<TreeFileItemViewModel, TreeDirectoryItemViewModel<TreeFileItemViewModel>>("ModuleProject", new TreeFileItemModuleProjectThenNameComparer(), new TreeDirectoryItemModuleProjectThenNameComparer()),
            };

        public bool EnableTreeViewVirtualization => CESettings.EnableTreeViewVirtualization;
        public LoadingUIHandler LoadingUIHandler
        {
            get => m_loadingUIHandler;
            set => SetAndRaise(ref m_loadingUIHandler, value);
        }
        /// <summary>
        /// Setting this alone does not rebuild the tree; HandleSearch and ClearSearch set it and
        /// then call RegroupTree.
        /// </summary>
        public string SearchText { get; set; }
        public bool HasSearchText => !string.IsNullOrEmpty(SearchText);

        /// <summary>
        /// True only for the sort option named exactly Module, not for ModuleProject.
        /// </summary>
        public bool ShowDirectoryModuleIndicator => SelectedSortOption?.Name == "Module";

        public TreeDirectoryItemViewModel<TreeFileItemViewModel> TreeTopDir { get; set; }
        public ObservableCollection<SelectableObjComboBox> ModuleOptions { get => m_moduleOptions; set => SetAndRaise(ref m_moduleOptions, value); }
        public IEnumerable<SelectableObjComboBox> SelectedModuleFilters
        {
            get => m_selectedModuleFilters;
            set
            {
                // Skips the costly regroup when the new selection has the same filters, compared
                // by Name, even if it is a different collection object.
                if (m_selectedModuleFilters.HasSameItemsWith(value, x => x.Name))
                {
                    return;
                }

                m_selectedModuleFilters = value;
                RegroupTree();
            }
        }
        private KeyValuePair<string, TreeFileItemGrouperPipelineBase> m_selectedGroupOption;
        /// <summary>
        /// Changing the grouping rebuilds the whole tree through RegroupTree, using the pipeline
        /// stored under the new key in GroupOptions.
        /// </summary>
        public KeyValuePair<string, TreeFileItemGrouperPipelineBase> SelectedGroupOption
        {
            get => m_selectedGroupOption;
            set
            {
                ReorderItems();
                m_selectedGroupOption = value;
                RegroupTree();
            }
        }
        private SortOption<TreeFileItemViewModel, TreeDirectoryItemViewModel<TreeFileItemViewModel>> m_selectedSortOption;
        public SortOption<TreeFileItemViewModel, TreeDirectoryItemViewModel<TreeFileItemViewModel>> SelectedSortOption
        {
            get => m_selectedSortOption;
            // Sorting rearranges the existing tree; it does not regroup or refilter.
            set
            {
                m_selectedSortOption = value;
                ReorderItems();
            }
        }
        public bool IsContextMenuOpen
        {
            // Write-only: ContextMenuItems builds a fresh collection on each read, so raising its
            // change when the menu opens makes the binding rebuild it from the current selection.
            set
            {
                // Force the context menu to refresh
                if (value)
                {
                    RaisePropertyChanged(nameof(ContextMenuItems));
                }
            }
        }
        public ObservableCollection<IContextMenuItem> ContextMenuItems
        {
            get
            {
                // The menu reflects both selected files and selected directory groups.
                List<TreeItemViewModelBase> selected = m_allItems.Where(x => x.IsSelected).ToList();

                List<IContextMenuItem> items = new List<IContextMenuItem>();
                // Items are split by TypeDisplayName, and each kind gets its own section of the
                // menu.
                IEnumerable<IGrouping<string, TreeItemViewModelBase>> selectedTypes = selected.GroupBy(x => x.TypeDisplayName);

                foreach (var selectedType in selectedTypes)
                {
                    List<IContextMenuItem> addingItems = new List<IContextMenuItem>();

                    // A caption such as Files (3 selected) appears only when items of more than
                    // one kind are selected; with one kind the section has no header.
                    if (selectedTypes.Count() > 1)
                    {
                        addingItems.Add(new CaptionContextMenuItemModel { DisplayName = $"{selectedType.Key} ({selectedType.Count()} selected)" });
                    }

                    // Every selected item contributes its own command entries; they are bucketed
                    // by ContextMenuGroupIndex and emitted in ascending index order, with a
                    // separator after each bucket.
                    IEnumerable<IGrouping<int, KeyValuePair<Type, ContextMenuItemTypeCollection.CommandData>>> commands = selectedType
                        .SelectMany(x => x.ContextMenuItemCollection.ContextMenuItemCommands)
                        .GroupBy(x => x.Value.ContextMenuGroupIndex)
                        .OrderBy(x => x.Key);

                    foreach (IGrouping<int, KeyValuePair<Type, ContextMenuItemTypeCollection.CommandData>> commandGroup in commands.ToList())
                    {
                        // Within a bucket, entries sharing the same menu item model type become a
                        // single menu item carrying all their commands.
                        var commandsByType = commandGroup.GroupBy(x => x.Key);
                        foreach (var typeGroup in commandsByType)
                        {
                            Type itemModelType = typeGroup.Key;

                            // typeGroup.Count() is how many entries of this model type the
                            // selection contributed, so with three selected items a command whose
                            // MaxSimultaneousExecutions is 1 is dropped while one allowing 10
                            // stays.
                            List<OwnedCommand> commandsList =
                                typeGroup
                                .Where(x => x.Value.MaxSimultaneousExecutions >= typeGroup.Count())
                                .Select(x => x.Value.Command)
                                .ToList();

                            if (commandsList.Any())
                            {
                                // The model type is instantiated by reflection, so it needs a
                                // parameterless constructor and must implement IContextMenuItem.
                                IContextMenuItem contextMenuItem = (IContextMenuItem)Activator.CreateInstance(itemModelType);
                                contextMenuItem.CommandCollection.AddRange(commandsList.ToArray());
                                addingItems.Add(contextMenuItem);
                            }
                        }
                        addingItems.Add(new SeparatorContextMenuItemModel());
                    }

                    // Closing separator that divides one kind's section from the next when several
                    // kinds are selected.
                    if (selectedTypes.Count() > 1)
                    {
                        addingItems.Add(new SeparatorContextMenuItemModel());
                    }

                    items.AddRange(addingItems);
                }

                return new ObservableCollection<IContextMenuItem>(items);
            }
        }
        public ICommand CreateRootFolderCommand { get; set; }
        public ICommand ClearSecondarySelectedItemsCommand { get; set; }
        /// <summary>
        /// Subscribes to the service and to the static CESettings event; the static event keeps
        /// this instance reachable until Dispose removes the handler.
        /// </summary>
        public ContentExplorerTreeViewModel(TreeItemService treeItemService)
        {
            m_treeItemService = treeItemService;

            m_treeItemService.ItemCollectionRefreshing += TreeItemService_OnItemCollectionRefreshing;
            m_treeItemService.ItemRemoved += TreeItemService_OnItemRemoved;
            m_treeItemService.ItemAdded += TreeItemService_OnItemAdded;
            m_treeItemService.ItemsRefreshed += TreeItemService_OnItemsRefreshed;
            m_treeItemService.OnFileChangedBeforeEntryUpdate += TreeItemService_OnFileChangedBeforeEntryUpdate;

            CESettings.OnSettingsChanged += CESettings_OnSettingsChanged;
            CreateRootFolderCommand = new RelayCommand(sender =>
            {
                ViewCreator.ShowDialog(new CreateDirectoryDialogViewModel(m_treeItemService));
            });
            // Runs over files and directory groups alike, clearing the secondary selection on
            // every item that has it.
            ClearSecondarySelectedItemsCommand = new RelayCommand(_ =>
            {
                foreach (var item in m_allItems.Where(x => x.IsSecondarySelected))
                {
                    item.IsSecondarySelected = false;
                }
            });
        }

        /// <summary>
        /// Sorts TreeTopDir in place with the current sort option, which must already be set;
        /// ResetItems supplies a default. GroupTree passes false because it raises the TreeTopDir
        /// change itself after restoring expansion.
        /// </summary>
        private void ReorderItems(bool raisePropertyChanged = true)
        {
            SelectedSortOption.SortItems(TreeTopDir);
            if (raisePropertyChanged)
            {
                RaisePropertyChanged(nameof(TreeTopDir));
            }
        }

        /// <summary>
        /// Clears primary selection on all directory groups so that only the file or folder chosen
        /// afterwards appears selected.
        /// </summary>
        private void DeselectAllDirs()
        {
            foreach (TreeDirectoryItemViewModel<TreeFileItemViewModel> dir in GetAllGroups<TreeDirectoryItemViewModel<TreeFileItemViewModel>>(TreeTopDir))
            {
                dir.IsPrimarySelected = false;
            }
        }

        private void CESettings_OnSettingsChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged(nameof(EnableTreeViewVirtualization));
        }

        /// <summary>
        /// Finishes a cut-and-paste move: when a created file's name matches a file marked as cut,
        /// the cut original is deleted through the service. For example, cutting a.txt and pasting
        /// it elsewhere raises a Created event ending in a.txt, which removes the cut a.txt;
        /// matching is by file name only, not by folder.
        /// </summary>
        private void TreeItemService_OnFileChangedBeforeEntryUpdate(List<FileSystemEventArgs> events)
        {
            lock (m_fileItemsLock)
            {
                var created = events.Where(x => x.ChangeType == WatcherChangeTypes.Created).Select(x => Path.GetFileName(x.FullPath));
                foreach (var removed in m_fileItems.Where(x => x.IsCut && created.Contains(x.DisplayName)).ToList())
                {
                    m_treeItemService.Delete(removed.Info);
                }
            }
        }

        /// <summary>
        /// Replaces the view model of each refreshed file with a new one built from the refreshed
        /// entry, then regroups and, for a single rename, moves the focus to the result.
        /// </summary>
        private void TreeItemService_OnItemsRefreshed(List<ItemRefreshedData> data)
        {
            if (data.Count == 0)
            {
                return;
            }

            lock (m_fileItemsLock)
            {
                TreeFileItemViewModel newFileItem = null;
                foreach (ItemRefreshedData refreshedData in data)
                {
                    // Looks first by the old path and falls back to the new path; paths are
                    // compared without regard to case, and entries found under neither are
                    // ignored.
                    int index = m_fileItems.FindIndex(x => x.FullPath.Equals(refreshedData.OldFullPath, StringComparison.OrdinalIgnoreCase));
                    if (index == -1)
                    {
                        // Item was missed? Try using the new name
                        index = m_fileItems.FindIndex(x => x.FullPath.Equals(refreshedData.RefreshedItem.Info.FullName, StringComparison.OrdinalIgnoreCase));
                        if (index == -1)
                        {
                            continue;
                        }
                    }
                    newFileItem = new TreeFileItemViewModel(refreshedData.RefreshedItem);
                    // A fresh view model starts with an empty menu, so its commands must be
                    // attached again before it replaces the old one.
                    InitializeFileContextMenuItems(newFileItem);
                    m_fileItems[index] = newFileItem;

                    // A changed path means a rename or move, so any editor still open on the old
                    // path is closed.
                    if (refreshedData.RefreshedItem.Info.FullName != refreshedData.OldFullPath)
                    {
                        VisualStudioServiceHandler.CloseDocument(x => x.FullName.Equals(refreshedData.OldFullPath, StringComparison.OrdinalIgnoreCase));
                    }
                }

                DeselectAllDirs();
                RegroupTree();

                // Runs only when exactly one entry was refreshed, so newFileItem is that entry's
                // view model. An existing file is opened in a full editor tab and selected;
                // otherwise its first parent directory is selected instead.
                if (data.Count == 1 && newFileItem != null
                    && data.First().RefreshedItem.Info.FullName != data.First().OldFullPath)
                {
                    // If only one item was refreshed and its name changed, select it
                    if (newFileItem.Info.Exists)
                    {
                        VisualStudioServiceHandler.OpenDocument(newFileItem.FullPath, openToPreview: false);
                        newFileItem.Show();
                        newFileItem.IsPrimarySelected = true;
                    }
                    else
                    {
                        TreeDirectoryItemViewModel parent = newFileItem.Parents.FirstOrDefault() as TreeDirectoryItemViewModel;
                        parent.Show();
                        parent.IsPrimarySelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// async void because it is an event handler; the catch reports failures because exceptions
        /// escaping an async void method are not seen by the caller.
        /// </summary>
        private async void TreeItemService_OnItemCollectionRefreshing(Task refreshTask)
        {
            try
            {
                await LoadingUIHandler.ShowLoadingAsync("Loading files...", async () =>
                {
                    // The tree is rebuilt only after the service's own refresh task has finished,
                    // while the loading indicator is shown.
                    await refreshTask;
                    ResetItems();
                });
            }
            catch (Exception ex)
            {
                ExceptionHelper.ReportException(ex);
            }
        }

        /// <summary>
        /// Deselects and removes every file whose path matches a deleted name, compared without
        /// regard to case, then regroups so the deleted entries leave the tree.
        /// </summary>
        private void TreeItemService_OnItemRemoved(List<string> deletedFileFullNames)
        {
            lock (m_fileItemsLock)
            {
                List<TreeFileItemViewModel> removedItems = m_fileItems.Where(x => deletedFileFullNames.Contains(x.FullPath, StringComparer.OrdinalIgnoreCase)).ToList();
                removedItems.ForEach(x => x.IsPrimarySelected = false);
                m_fileItems.RemoveAll(x => removedItems.Contains(x));
                DeselectAllDirs();

                // Editors are closed only when at least one tree item matched, which skips the
                // editor scan for deletions of files the tree never showed.
                if (removedItems.Any())
                {
                    // Close any open editors of the deleted file
                    VisualStudioServiceHandler.CloseDocument(doc => deletedFileFullNames.Contains(doc.FullName, StringComparer.OrdinalIgnoreCase));
                }

                RegroupTree();
            }
        }

        /// <summary>
        /// Builds a view model with menu commands for each new entry outside the lock and takes the
        /// lock only for each Add.
        /// </summary>
        private void TreeItemService_OnItemAdded(List<ContentFileInfo> newEntries)
        {
            if (newEntries.Count == 0)
            {
                return;
            }

            TreeFileItemViewModel newFileItem = null;
            foreach (var newEntry in newEntries)
            {
                newFileItem = new TreeFileItemViewModel(newEntry);
                InitializeFileContextMenuItems(newFileItem);

                lock (m_fileItemsLock)
                {
                    m_fileItems.Add(newFileItem);
                }
            }

            DeselectAllDirs();

            RegroupTree();

            // With a single new entry, newFileItem is that entry: it is revealed and selected if
            // the file exists, otherwise its first parent directory is selected. Larger batches
            // leave the selection cleared.
            if (newEntries.Count == 1)
            {
                if (newFileItem.Info.Exists)
                {
                    newFileItem.Show();
                    newFileItem.IsPrimarySelected = true;
                }
                else
                {
                    TreeDirectoryItemViewModel parent = newFileItem.Parents.FirstOrDefault() as TreeDirectoryItemViewModel;
                    parent.Show();
                    parent.IsPrimarySelected = true;
                }

            }
        }

        public override void AfterPairedWithView()
        {
            // Gives the newly attached view a first context menu built from the current selection.
            RaisePropertyChanged(nameof(ContextMenuItems));
        }

        public void ToolBarButtonExecuted(ContentExplorerToolbarEnum toolbarButtonExecuted, bool? isToggleCommandChecked)
        {
            switch (toolbarButtonExecuted)
            {
                case ContentExplorerToolbarEnum.Home:
                    // Fetches the file list again from the service.
                    m_treeItemService.FetchFiles();
                    break;
                case ContentExplorerToolbarEnum.RefreshContent:
                    // Rebuilds the tree from the files already held, without fetching again.
                    RegroupTree();
                    break;
                case ContentExplorerToolbarEnum.Sync:
                    // The null filter asks for WindowActivated events from every window, not from
                    // one particular window.
                    DTE2 dte2 = VisualStudioServiceHandler.GetDte2();
                    // Kept in a field: the handler lives only as long as the events object it was added to.
                    m_windowEvents = m_windowEvents ?? dte2.Events.WindowEvents[null];
                    // A checked toggle starts following the active editor and an unchecked one
                    // stops; a null value changes no subscription. In each case the tree is synced
                    // once right away.
                    if (isToggleCommandChecked.HasValue && isToggleCommandChecked.Value)
                    {
                        m_windowEvents.WindowActivated += OnWindowActivated;
                    }
                    else if (isToggleCommandChecked.HasValue && !isToggleCommandChecked.Value)
                    {
                        m_windowEvents.WindowActivated -= OnWindowActivated;
                    }
                    SyncTreeWithActiveDocument();
                    break;
                case ContentExplorerToolbarEnum.ExpandAll:
                    LoadingUIHandler.ShowLoadingParallel("Expanding...",  () =>
                    {
                        // Sets the flag without a per-node notification and raises one TreeTopDir
                        // change at the end, so the view refreshes once rather than once per
                        // directory.
                        GetAllGroups<TreeDirectoryItemViewModel<TreeFileItemViewModel>>(TreeTopDir).ForEach(x => x.IsExpandedNoRaise = true);
                        RaisePropertyChanged(nameof(TreeTopDir));
                    });
                    break;
                case ContentExplorerToolbarEnum.CollapseAll:
                    GetAllGroups<TreeDirectoryItemViewModel<TreeFileItemViewModel>>(TreeTopDir).ForEach(x => x.IsExpandedNoRaise = false);
                    RaisePropertyChanged(nameof(TreeTopDir));
                    break;
            }
        }
        private void OnWindowActivated(Window gotFocus, Window lostFocus)
        {
            /* Not every window has a Path (the output window, for one), but each has a Caption. An extension in the caption tells a regular file window apart. */
            bool extensionExists = Path.HasExtension(gotFocus.Caption);

            if (extensionExists)
            {
                SyncTreeWithActiveDocument();
            }
        }

        /// <summary>
        /// Finds the file whose path matches the active document, compared without regard to case,
        /// and reveals and selects it; it does nothing when no document is active or the file is
        /// not in the list.
        /// </summary>
        private void SyncTreeWithActiveDocument()
        {
            DTE dte = VisualStudioServiceHandler.GetDte();
            if (dte.ActiveDocument == null)
            {
                return;
            }

            lock (m_fileItemsLock)
            {
                TreeFileItemViewModel itemToSync = m_fileItems.FirstOrDefault(x => x.FullPath.Equals(dte.ActiveDocument.FullName, StringComparison.OrdinalIgnoreCase));

                if (itemToSync == null)
                {
                    return;
                }

                itemToSync.Show();
                itemToSync.IsPrimarySelected = true;
            }
        }

        /// <summary>
        /// Full rebuild: view models and their menus are created outside the lock, then the list
        /// contents are swapped in place so the Default pipeline, which holds the same list, sees
        /// the new items.
        /// </summary>
        private void ResetItems()
        {
            List<TreeFileItemViewModel> all = m_treeItemService.GetAllItems().Select(x => new TreeFileItemViewModel(x)).ToList();
            foreach (TreeFileItemViewModel item in all)
            {
                InitializeFileContextMenuItems(item);
            }

            lock (m_fileItemsLock)
            {
                m_fileItems.Clear();
                m_fileItems.AddRange(all);

                // GroupOptions is refilled on every reset, always with a single Default entry
                // built around m_fileItems.
                GroupOptions.Clear();
                GroupOptions.Add("Default", new DefaultFileGrouperPipeline(m_treeItemService, m_fileItems));

                // Defaults are written to the backing fields so that the property setters, which
                // regroup or reorder, are not triggered; a user's earlier choice is kept when one
                // exists.
                if (SelectedGroupOption.Key == null)
                {
                    m_selectedGroupOption = GroupOptions.First();
                    RaisePropertyChanged(nameof(SelectedGroupOption));
                }

                if (SelectedSortOption == null)
                {
                    m_selectedSortOption = SortOptions.FirstOrDefault();
                    RaisePropertyChanged(nameof(SelectedSortOption));
                }

                // One module option per distinct MainModule among the files; files without module
                // info or main module add no option.
                ModuleOptions = new ObservableCollection<SelectableObjComboBox>(m_fileItems.GroupBy(x => x.ModuleInfo?.MainModule)
                   .Where(x => x.Key != null)
                   .Select(x => new SelectableObjComboBox(x.Key)));
            }

            RegroupTree();
        }

        private void RegroupTree()
        {
            GroupTree(SelectedGroupOption.Key);
        }

        /// <summary>
        /// Returns without change when no group key is set or the key is missing, as is the case
        /// before the first ResetItems fills GroupOptions.
        /// </summary>
        private void GroupTree(string groupOptionKey)
        {
            if (groupOptionKey == null || !GroupOptions.TryGetValue(groupOptionKey, out TreeFileItemGrouperPipelineBase grouperPipeline))
            {
                return;
            }

            FilterPipeline<TreeFileItemViewModel> prefilterPipeline = new FilterPipeline<TreeFileItemViewModel>();

            // Files pass only if they satisfy both the search text filter and the selected module
            // names.
            prefilterPipeline.Register(new TreeFileItemNameFilter(SearchText), new TreeFileItemModuleFilter(SelectedModuleFilters.Select(x => x.Name).ToArray()));

            // Expansion and selection are captured from the old tree before it is replaced, keyed
            // by path so they can be matched in the new tree objects.
            TreeItemState state = new TreeItemState(TreeTopDir);

            lock (m_fileItemsLock)
            {
                List<TreeFileItemViewModel> filteredItems = prefilterPipeline.Operate(m_fileItems);
                TreeTopDir = grouperPipeline.Operate(filteredItems);
                // Sorting happens inside the lock on the freshly grouped tree, and its
                // notification is deferred until expansion has been restored.
                ReorderItems(raisePropertyChanged: false);
            }

            // With no search text the earlier expanded folders are reopened; during a search every
            // folder is expanded so all matches are visible.
            if (string.IsNullOrEmpty(SearchText))
            {
                state.SetExpanded(TreeTopDir);
            }
            else
            {
                GetAllGroups<TreeDirectoryItemViewModel<TreeFileItemViewModel>>(TreeTopDir).ForEach(x => x.IsExpanded = true);
            }

            RaisePropertyChanged(nameof(TreeTopDir));

            // Selection is restored after the new tree has been published.
            state.SetSelected(TreeTopDir);
        }

        /// <summary>
        /// Each file gets its own command objects bound to it, which is why ContextMenuItems
        /// gathers entries from every selected item. RenameFileCommand is assigned directly rather
        /// than added to the menu collection.
        /// </summary>
        private void InitializeFileContextMenuItems(TreeFileItemViewModel file)
        {
            file.ContextMenuItemCollection.Add<FileContextMenuItemModels.OpenFileContextMenuItemModel>(new SharedExplorer.Commands.UpdateTreeItemCommands.OpenFileCommand(file), 0, 10);
            file.ContextMenuItemCollection.Add<FileContextMenuItemModels.OpenContainingFolderContextMenuItemModel>(new SharedExplorer.Commands.UpdateTreeItemCommands.OpenContainingFolderCommand(file), 0, 10);
            file.ContextMenuItemCollection.Add<FileContextMenuItemModels.CutFileContextMenuItemModel>(new CutFileCommand(file), 1, int.MaxValue);
            file.ContextMenuItemCollection.Add<FileContextMenuItemModels.CopyFileContextMenuItemModel>(new CopyFileCommand(file), 1, int.MaxValue);
            file.ContextMenuItemCollection.Add<FileContextMenuItemModels.PasteOnFileContextMenuItemModel>(new PasteOnFileCommand(file, m_treeItemService), 1, 1);
            file.ContextMenuItemCollection.Add<FileContextMenuItemModels.RenameFileContextMenuItemModel>(new RenameItemStartCommand(file), 1, int.MaxValue);
            file.ContextMenuItemCollection.Add<FileContextMenuItemModels.DeleteFileContextMenuItemModel>(new DeleteFileCommand(file, m_treeItemService), 2, int.MaxValue);

            file.RenameFileCommand = new RenameFileCommand(file, m_treeItemService);
        }

        public void HandleSearch(string searchText)
        {
            SearchText = searchText;
            RegroupTree();
        }

        public void ClearSearch()
        {
            SearchText = string.Empty;
            RegroupTree();
        }

        /// <summary>
        /// Undoes every subscription made in the constructor, plus the window event handler, which
        /// exists only if the Sync button was used.
        /// </summary>
        public void Dispose()
        {
            m_treeItemService.ItemCollectionRefreshing -= TreeItemService_OnItemCollectionRefreshing;
            m_treeItemService.ItemAdded -= TreeItemService_OnItemAdded;
            m_treeItemService.ItemRemoved -= TreeItemService_OnItemRemoved;
            m_treeItemService.ItemsRefreshed -= TreeItemService_OnItemsRefreshed;
            m_treeItemService.OnFileChangedBeforeEntryUpdate -= TreeItemService_OnFileChangedBeforeEntryUpdate;
            CESettings.OnSettingsChanged -= CESettings_OnSettingsChanged;
            if (m_windowEvents != null)
            {
                m_windowEvents.WindowActivated -= OnWindowActivated;
            }
        }

        /// <summary>
        /// Records which directory groups were expanded and which one was primary-selected, using
        /// path-based keys so the state can be reapplied to a tree rebuilt from new objects.
        /// </summary>
        private class TreeItemState
        {
            string m_selectedItemId;
            List<string> m_expandedItemIds = new List<string>();

            public TreeItemState(TreeDirectoryItemViewModel<TreeFileItemViewModel> treeTop)
            {
                List<TreeDirectoryItemViewModel<TreeFileItemViewModel>> all = GetAllGroups<TreeDirectoryItemViewModel<TreeFileItemViewModel>>(treeTop);

                // Null when no directory is primary-selected; since real groups always produce a
                // non-null key, a null id later matches nothing.
                m_selectedItemId = GroupKey_RelativePath(all.FirstOrDefault(x => x.IsPrimarySelected));

                foreach (var expanded in all.Where(x => x.IsExpanded))
                {
                    m_expandedItemIds.Add(GroupKey_RelativePath(expanded));
                }
            }

            /// <summary>
            /// Only expands matching groups and never collapses any, so groups absent from the old
            /// tree keep the expansion the grouper gave them.
            /// </summary>
            public void SetExpanded(TreeDirectoryItemViewModel<TreeFileItemViewModel> treeTop)
            {
                List<TreeDirectoryItemViewModel<TreeFileItemViewModel>> all = GetAllGroups<TreeDirectoryItemViewModel<TreeFileItemViewModel>>(treeTop);

                foreach (TreeDirectoryItemViewModel<TreeFileItemViewModel> group in all)
                {
                    if (m_expandedItemIds.Contains(GroupKey_RelativePath(group)))
                    {
                        group.IsExpanded = true;
                    }
                }
            }

            public void SetSelected(TreeDirectoryItemViewModel<TreeFileItemViewModel> treeTop)
            {
                List<TreeDirectoryItemViewModel<TreeFileItemViewModel>> all = GetAllGroups<TreeDirectoryItemViewModel<TreeFileItemViewModel>>(treeTop);
                // All directory selection is cleared first, so at most the one recorded group ends
                // up selected.
                all.ForEach(x => x.IsPrimarySelected = false);

                TreeDirectoryItemViewModel<TreeFileItemViewModel> found = all.FirstOrDefault(x => GroupKey_RelativePath(x) == m_selectedItemId);
                if (found != null)
                {
                    found.Show();
                    found.IsPrimarySelected = true;
                }
            }

            /// <summary>
            /// Joins the group's path parts with underscores after removing backslashes; for
            /// instance, the parts Root and Sub\Dir give Root_SubDir.
            /// </summary>
            private string GroupKey_RelativePath(TreeDirectoryItemViewModel<TreeFileItemViewModel> group)
            {
                if (group == null)
                {
                    return null;
                }

                return string.Join("_", group.RelativePathsWithRoot.Select(x => x.Replace("\\", "")));
            }
        }
    }
}
