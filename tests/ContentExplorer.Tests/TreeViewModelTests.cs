/*
 * Exercises ContentExplorerTreeViewModel against a throwaway solution that TestSolution builds on
 * disk. Each test creates a fresh solution and waits until the service's fetch has become the
 * tree. It then drives sorting, module filters, search, toolbar buttons, selection-driven context
 * menus or file system events, and checks the tree by display names. Private handlers of the
 * service and view model are reached by reflection, so change events are fed in directly rather
 * than through a watcher. Disposing the solution deletes its temporary folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ContentExplorer.Commands;
using ContentExplorer.Content.Constants;
using ContentExplorer.Content.Model;
using ContentExplorer.Helpers;
using ContentExplorer.ViewModel;
using SharedExplorer;
using SharedExplorer.Helpers;
using Xunit;

namespace ContentExplorer.Tests
{
    public class TreeViewModelTests
    {
        /// <summary>
        /// Reads display names in the order AllItems yields them, so each expected array fixes the
        /// order as well as the contents.
        /// </summary>
        private static string[] Names(TreeDirectoryItemViewModel<TreeFileItemViewModel> group)
        {
            return group.AllItems.Cast<TreeItemViewModelBase>().Select(x => x.DisplayName).ToArray();
        }

        /// <summary>
        /// Groups below the top directory as TreeStructureHelper.GetAllGroups returns them; used to
        /// check expansion state across the tree.
        /// </summary>
        private static List<TreeDirectoryItemViewModel<TreeFileItemViewModel>> AllGroups(ContentExplorerTreeViewModel viewModel)
        {
            return TreeStructureHelper.GetAllGroups(viewModel.TreeTopDir);
        }

        [Fact]
        public async Task Tree_MergesTheContentFoldersOfAllModules()
        {
            using var solution = new TestSolution();
            var viewModel = await solution.ViewModelAsync();

            // The Content folders of Sales, Stock and Legacy merge into one top level, while
            // bin/Built.xml and Outside.cs, which lies outside Content, do not appear.
            Assert.Equal(new[] { "Entities", "Shared", "Views", "RootFile.cs" }, Names(viewModel.TreeTopDir));
            var entities = TestSolution.Group(viewModel, "Entities");
            Assert.Equal(new[] { "Filters", "AppleEntity.xml", "MangoEntity.xml", "ZebraEntity.xml" }, Names(entities));
            // Entities comes from three Content folders: Sales Server, Stock Server and the Legacy
            // module.
            Assert.Equal(3, entities.ContentDirectories.Count);
            Assert.Contains(solution.Content("Sales", "Server", "Entities"), entities.ContentDirectories.Select(x => x.FullName));
            // Only a path fragment is checked, because Root is a random temporary folder.
            Assert.Contains(Path.Combine("Module", "Stock", "Server", "Content", "Entities"), entities.TooltipText);
            Assert.Equal(new[] { "AppleFilter.cs" }, Names(TestSolution.Group(viewModel, "Entities", "Filters")));
            // Views exists only as an empty folder in Stock's Client project, yet it still appears
            // as a group.
            Assert.Empty(Names(TestSolution.Group(viewModel, "Views")));
            // One Shared folder for each of the five SalesProjects.
            Assert.Equal(5, TestSolution.Group(viewModel, "Shared").ContentDirectories.Count);
            // The module below FenveLioRD/Modules counts under its folder name; both sides are
            // sorted, so the order of ModuleOptions is not asserted.
            Assert.Equal(new[] { "Sales", "Stock", "Legacy" }.OrderBy(x => x), viewModel.ModuleOptions.Select(x => x.Name).OrderBy(x => x));
        }

        [Fact]
        public async Task SortOptions_OrderFoldersAndFiles()
        {
            using var solution = new TestSolution();
            var viewModel = await solution.ViewModelAsync();

            // Sorted by module, the files come out as Legacy (Mango), Sales (Zebra), Stock
            // (Apple), with the folder Filters still ahead of them.
            viewModel.SelectedSortOption = viewModel.SortOptions.Single(x => x.Name == "Module");
            Assert.Equal(new[] { "Filters", "MangoEntity.xml", "ZebraEntity.xml", "AppleEntity.xml" }, Names(TestSolution.Group(viewModel, "Entities")));

            // Folders of several module projects come first.
            viewModel.SelectedSortOption = viewModel.SortOptions.Single(x => x.Name == "ModuleProject");
            // RootFile.cs stays after all folders under this sort too.
            Assert.Equal(new[] { "Shared", "Views", "Entities", "RootFile.cs" }, Names(viewModel.TreeTopDir));
        }

        [Fact]
        public async Task ModuleFilterAndSearch_NarrowTheTreeAndRestoreIt()
        {
            using var solution = new TestSolution();
            var viewModel = await solution.ViewModelAsync();

            // With only Stock selected, Shared (Sales only) and RootFile.cs drop out, and Entities
            // loses Zebra and Mango.
            viewModel.SelectedModuleFilters = new[] { new SelectableObjComboBox("Stock") };
            Assert.Equal(new[] { "Entities", "Views" }, Names(viewModel.TreeTopDir));
            Assert.Equal(new[] { "Filters", "AppleEntity.xml" }, Names(TestSolution.Group(viewModel, "Entities")));
            // An empty filter selection restores all four top-level entries.
            viewModel.SelectedModuleFilters = new SelectableObjComboBox[0];
            Assert.Equal(4, Names(viewModel.TreeTopDir).Length);

            // "APPLE" matches AppleEntity.xml and AppleFilter.cs despite the case, so Entities and
            // its Filters folder remain as their ancestors.
            viewModel.HandleSearch("APPLE");
            Assert.Equal(new[] { "Entities" }, Names(viewModel.TreeTopDir));
            Assert.Equal(new[] { "Filters", "AppleEntity.xml" }, Names(TestSolution.Group(viewModel, "Entities")));
            // Every group left by the search is expanded so the matches are visible.
            Assert.All(AllGroups(viewModel), x => Assert.True(x.IsExpanded));

            // Clearing the search brings back the unfiltered tree.
            viewModel.ClearSearch();
            Assert.Equal(new[] { "Entities", "Shared", "Views", "RootFile.cs" }, Names(viewModel.TreeTopDir));
        }

        [Fact]
        public async Task Toolbar_ExpandsCollapsesAndFetchesAgain()
        {
            using var solution = new TestSolution();
            var viewModel = await solution.ViewModelAsync();

            // Expansion is polled for up to 300 × 10 ms = 3 s before the assertion, whereas
            // collapse below is checked at once.
            viewModel.ToolBarButtonExecuted(ContentExplorerToolbarEnum.ExpandAll, null);
            for (int i = 0; i < 300 && !AllGroups(viewModel).All(x => x.IsExpanded); i++)
            {
                await Task.Delay(10);
            }
            Assert.All(AllGroups(viewModel), x => Assert.True(x.IsExpanded));

            viewModel.ToolBarButtonExecuted(ContentExplorerToolbarEnum.CollapseAll, null);
            Assert.All(AllGroups(viewModel), x => Assert.False(x.IsExpanded));

            // A file written after the first fetch shows up only once Home starts a new fetch;
            // RefreshAsync waits until loading ends.
            TestSolution.Write(solution.Content("Stock", "Client", "Views", "PearRegisterView.xml"));
            await TestSolution.RefreshAsync(viewModel, () => viewModel.ToolBarButtonExecuted(ContentExplorerToolbarEnum.Home, null));
            Assert.Equal(new[] { "PearRegisterView.xml" }, Names(TestSolution.Group(viewModel, "Views")));
        }

        [Fact]
        public async Task ContextMenu_OffersTheCommandsOfTheSelection()
        {
            using var solution = new TestSolution();
            var viewModel = await solution.ViewModelAsync();
            var entities = TestSolution.Group(viewModel, "Entities");

            // One primary-selected file gives the file menu; separators map to null so their
            // positions are checked too.
            entities.Items[0].IsPrimarySelected = true;
            Assert.Equal(new[] { "Open", "Show in File Explorer", null, "Cut", "Copy", "Paste", "Rename", null, "Delete", null },
                viewModel.ContextMenuItems.Select(x => x.ItemType == ContextMenuItemType.Separator ? null : x.DisplayName));

            // Paste runs on one target only.
            entities.Items[1].IsSecondarySelected = true;
            // A second, secondary-selected file removes Paste from the menu.
            Assert.DoesNotContain("Paste", viewModel.ContextMenuItems.Select(x => x.DisplayName));

            // Adding the Entities folder gives one caption per item kind, counting 2 files and 1
            // folder.
            entities.IsSecondarySelected = true;
            var items = viewModel.ContextMenuItems.Where(x => x.ItemType == ContextMenuItemType.Caption).Select(x => x.DisplayName);
            Assert.Equal(new[] { "File (2 selected)", "Folder (1 selected)" }, items.OrderBy(x => x));

            // Clearing secondary selections leaves only the primary file selected.
            viewModel.ClearSecondarySelectedItemsCommand.Execute(null);
            Assert.False(entities.IsSelected);
            Assert.True(entities.Items[0].IsSelected);
            Assert.False(entities.Items[1].IsSelected);
        }

        [Fact]
        public async Task FolderContextMenu_OffersPasteRenameDeleteAddAndTheCreateDialogs()
        {
            using var solution = new TestSolution();
            var viewModel = await solution.ViewModelAsync();

            // For a folder, Paste, Rename, Delete and Add Directory lead the menu; only Command
            // entries are counted, not captions or separators.
            TestSolution.Group(viewModel, "Shared").IsSecondarySelected = true;
            var names = viewModel.ContextMenuItems.Where(x => x.ItemType == ContextMenuItemType.Command).Select(x => x.DisplayName).ToList();
            Assert.Equal(new[] { "Paste", "Rename", "Delete", "Add Directory" }, names.Take(4));
            // Covers the create dialogs that follow the first four commands.
            Assert.Equal(25, names.Count);
        }

        [Fact]
        public async Task DiskChanges_ShowUpAndCutFileGoesOnceItsCopyAppears()
        {
            using var solution = new TestSolution();
            var viewModel = await solution.ViewModelAsync();
            var service = solution.Service;

            // The new file's Created event is handed straight to the service's private
            // OnFileSystemChanged.
            string newFile = TestSolution.Write(solution.Content("Stock", "Client", "Views", "KiwiCardView.xml"));
            typeof(TreeItemService).GetMethod("OnFileSystemChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service,
                new object[] { new List<FileSystemEventArgs> { new FileSystemEventArgs(WatcherChangeTypes.Created, Path.GetDirectoryName(newFile), "KiwiCardView.xml") } });
            var views = TestSolution.Group(viewModel, "Views");
            // A file added by a change event gets its group expanded and becomes the primary
            // selection.
            Assert.True(views.IsExpanded);
            Assert.True(views.Items.Single().IsPrimarySelected);

            var zebra = TestSolution.Group(viewModel, "Entities").Items.Single(x => x.DisplayName == "ZebraEntity.xml");
            // Cutting only marks the service's entry as cut; the file stays until a copy appears
            // elsewhere.
            new CutFileCommand(zebra).Execute();
            Assert.True(service.GetItem(zebra.FullPath).IsCut);
            service.Copy(zebra.FullPath, solution.Content("Stock", "Client", "Views"));
            // Once the copy exists in Views, its Created event reaches the view model's pre-update
            // handler, which removes the cut original.
            typeof(ContentExplorerTreeViewModel).GetMethod("TreeItemService_OnFileChangedBeforeEntryUpdate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewModel,
                new object[] { new List<FileSystemEventArgs> { new FileSystemEventArgs(WatcherChangeTypes.Created, solution.Content("Stock", "Client", "Views"), "ZebraEntity.xml") } });
            Assert.False(File.Exists(zebra.FullPath));
            Assert.True(File.Exists(solution.Content("Stock", "Client", "Views", "ZebraEntity.xml")));

            // A renamed entry that the tree does not hold leaves the tree as it is.
            var renamed = new ContentFileInfo(solution.Content("Stock", "Client", "Views", "Pear.xml"), null, null);
            // Plum.xml is not in the tree, so this refresh must leave Views unchanged.
            typeof(ContentExplorerTreeViewModel).GetMethod("TreeItemService_OnItemsRefreshed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewModel,
                new object[] { new List<TreeItemService.ItemRefreshedData> { new TreeItemService.ItemRefreshedData(solution.Content("Stock", "Client", "Views", "Plum.xml"), renamed) } });
            // Zebra's copy is on disk but not in the tree, since its Created event was passed only
            // to the view model's pre-update handler.
            Assert.Equal(new[] { "KiwiCardView.xml" }, Names(TestSolution.Group(viewModel, "Views")));
        }
    }
}
