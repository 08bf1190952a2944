/*
 * Tests that TreeItemService finds content files and folders under a temporary solution and keeps
 * its item set in step with file system events. The first test checks discovery and the module
 * data read from paths. The second changes the disk itself, then drives the service's private
 * OnFileSystemChanged handler by reflection and checks the ItemAdded, ItemsRefreshed and
 * ItemRemoved events against the item store.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ContentExplorer.Helpers;
using Xunit;

namespace ContentExplorer.Tests
{
    public class ContentDiscoveryTests
    {
        [Fact]
        public async Task FetchFiles_FindsTheFilesAndFoldersBelowContent()
        {
            using var solution = new TestSolution();
            var unasked = new TreeItemService(solution.SolutionFile, false);
            // The service built directly, without FetchAsync, still fills itself asynchronously,
            // so the loop polls up to 500 times with 10 ms pauses, about five seconds, until items
            // appear.
            for (int i = 0; i < 500 && unasked.GetAllItems().Count == 0; i++)
            {
                await Task.Delay(10);
            }
            Assert.Equal(15, unasked.GetAllItems().Count);

            var service = await solution.FetchAsync();
            var items = service.GetAllItems().ToDictionary(x => x.Info.FullName);

            Assert.Contains(solution.Content("Sales", "Server", "Entities", "ZebraEntity.xml"), items.Keys);
            // Folder entries are items too, keyed by the folder's own full path.
            Assert.Contains(solution.Content("Stock", "Client", "Views"), items.Keys);
            Assert.Contains(solution.Content("Sales", "Server", "RootFile.cs"), items.Keys);
            Assert.DoesNotContain(items.Keys, x => x.Contains("Built.xml") || x.Contains("Outside.cs") || x.EndsWith("bin"));
            Assert.Equal(15, items.Count);

            var zebra = items[solution.Content("Sales", "Server", "Entities", "ZebraEntity.xml")];
            // Module, project and legacy flag are read from the path segments; RuleTests checks
            // those rules in detail.
            Assert.Equal(("Sales", "Server", false), (zebra.ModuleInfo.MainModule, zebra.ModuleInfo.ModuleProject, zebra.ModuleInfo.IsLegacy));
            // A file's ContentPath is its containing folder, not the Content root.
            Assert.Equal(solution.Content("Sales", "Server", "Entities"), zebra.ContentPath.FullPath);
            var mango = items.Values.Single(x => x.Name == "MangoEntity.xml");
            Assert.Equal(("Legacy", true), (mango.ModuleInfo.MainModule, mango.ModuleInfo.IsLegacy));
            // GetItem returns the very instance held in the store.
            Assert.Same(zebra, service.GetItem(zebra.Info.FullName));

            // The legacy module under Modules counts among the module paths alongside the others.
            Assert.Equal(3, service.ModulePaths.Count());
            Assert.Contains(Path.Combine(solution.Root, "FenveLioRD", "Modules", "Legacy"), service.ModulePaths);
            Assert.Equal(TestSolution.SalesProjects.OrderBy(x => x), service.ModuleProjects.OrderBy(x => x));
        }

        /// <summary>
        /// Calls the private OnFileSystemChanged with a list of events, so the test fixes the order
        /// and timing of events instead of waiting for real watcher notifications.
        /// </summary>
        private static void RaiseWatcherEvents(TreeItemService service, params FileSystemEventArgs[] events)
        {
            typeof(TreeItemService).GetMethod("OnFileSystemChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(service, new object[] { events.ToList() });
        }

        [Fact]
        public async Task WatcherEvents_FollowTheDisk()
        {
            using var solution = new TestSolution();
            var service = await solution.FetchAsync();
            var added = new List<ContentFileInfo>();
            var removed = new List<string>();
            var refreshed = new List<TreeItemService.ItemRefreshedData>();
            service.ItemAdded += added.AddRange;
            service.ItemRemoved += removed.AddRange;
            service.ItemsRefreshed += refreshed.AddRange;

            string newFolder = solution.Content("Stock", "Server", "New");
            // Elsewhere.cs lies outside any Content folder, so its Created event must add nothing.
            TestSolution.Write(Path.Combine(newFolder, "NewEntity.xml"));
            TestSolution.Write(Path.Combine(solution.Root, "Elsewhere.cs"));
            RaiseWatcherEvents(service,
                new FileSystemEventArgs(WatcherChangeTypes.Created, Path.GetDirectoryName(newFolder), "New"),
                new FileSystemEventArgs(WatcherChangeTypes.Created, newFolder, "NewEntity.xml"),
                new FileSystemEventArgs(WatcherChangeTypes.Created, solution.Root, "Elsewhere.cs"));
            // The folder is added before its file, in event order, and Elsewhere.cs yields no
            // item.
            Assert.Equal(new[] { newFolder, Path.Combine(newFolder, "NewEntity.xml") }, added.Select(x => x.Info.FullName));
            Assert.NotNull(service.GetItem(Path.Combine(newFolder, "NewEntity.xml")));

            string entities = solution.Content("Stock", "Server", "Entities");
            // The folder is moved on disk before the Renamed event is raised, as a watcher would
            // report it after the fact.
            Directory.Move(entities, entities + "2");
            RaiseWatcherEvents(service, new RenamedEventArgs(WatcherChangeTypes.Renamed, Path.GetDirectoryName(entities), "Entities2", "Entities"));
            // Four items under the renamed folder are refreshed; each ItemRefreshedData pairs the
            // old full path with the updated item, whose path and ContentPath now point into
            // Entities2.
            Assert.Equal(4, refreshed.Count);
            var renamedFilter = refreshed.Single(x => x.OldFullPath == Path.Combine(entities, "Filters", "AppleFilter.cs")).RefreshedItem;
            Assert.Equal(Path.Combine(entities + "2", "Filters", "AppleFilter.cs"), renamedFilter.Info.FullName);
            Assert.Equal(Path.Combine(entities + "2", "Filters"), renamedFilter.ContentPath.FullPath);
            // The old path no longer resolves after the rename.
            Assert.Null(service.GetItem(Path.Combine(entities, "AppleEntity.xml")));

            Directory.Delete(entities + "2", true);
            RaiseWatcherEvents(service, new FileSystemEventArgs(WatcherChangeTypes.Deleted, Path.GetDirectoryName(entities), "Entities2"));
            // Deleting the renamed folder removes the same four items by their new paths: 15
            // discovered plus 2 added minus 4 removed leaves 13.
            Assert.Equal(4, removed.Count);
            Assert.Contains(Path.Combine(entities + "2", "AppleEntity.xml"), removed);
            Assert.Equal(13, service.GetAllItems().Count);
        }
    }
}
