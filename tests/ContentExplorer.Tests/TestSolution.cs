using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ContentExplorer.Helpers;
using ContentExplorer.ViewModel;
using SharedExplorer;

namespace ContentExplorer.Tests
{
    /// <summary>
    /// A small AC solution in a temporary folder: modules Sales and Stock share the content folder
    /// "Entities", Sales has a folder "Shared" in each of its projects, Stock an empty folder "Views",
    /// one legacy module sits below FenveLioRD/Modules, and a bin folder and a file outside Content are
    /// left out of the content.
    /// </summary>
    internal sealed class TestSolution : IDisposable
    {
        public static readonly string[] SalesProjects = { "Server", "Client", "Tests", "ClientServerInterface", "ServerDatabase" };

        public string Root { get; } = Path.Combine(Path.GetTempPath(), "ce-tests-" + Guid.NewGuid().ToString("N"));
        public string SolutionFile => Path.Combine(Root, "AC.sln");
        public TreeItemService Service { get; private set; }

        public TestSolution()
        {
            Directory.CreateDirectory(Root);
            File.WriteAllText(SolutionFile, "");
            Write(Content("Sales", "Server", "Entities", "ZebraEntity.xml"));
            Write(Content("Stock", "Server", "Entities", "AppleEntity.xml"));
            Write(Content("Stock", "Server", "Entities", "Filters", "AppleFilter.cs"));
            Write(Path.Combine(Root, "FenveLioRD", "Modules", "Legacy", "Server", "Content", "Entities", "MangoEntity.xml"));
            Write(Content("Sales", "Server", "RootFile.cs"));
            Write(Content("Sales", "Server", "bin", "Built.xml"));
            Write(Path.Combine(Root, "FenveLioRD", "Module", "Sales", "Server", "Outside.cs"));
            Directory.CreateDirectory(Content("Stock", "Client", "Views"));
            foreach (string project in SalesProjects)
            {
                Directory.CreateDirectory(Content("Sales", project, "Shared"));
            }
        }

        public string Content(string module, string project, params string[] rest)
        {
            return Path.Combine(new[] { Root, "FenveLioRD", "Module", module, project, "Content" }.Concat(rest).ToArray());
        }

        public static string Write(string path, string text = "content")
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public async Task<TreeItemService> FetchAsync()
        {
            var service = Service = new TreeItemService(SolutionFile, false);
            Task fetch = null;
            service.ItemCollectionRefreshing += task => fetch = task;
            service.FetchFiles();
            await fetch;
            return service;
        }

        /// <summary>
        /// A tree view model over a new service, once the service's fetch has been turned into the tree.
        /// </summary>
        public async Task<ContentExplorerTreeViewModel> ViewModelAsync()
        {
            var service = Service = new TreeItemService(SolutionFile, false);
            var viewModel = new ContentExplorerTreeViewModel(service);
            await RefreshAsync(viewModel, service.FetchFiles);
            return viewModel;
        }

        public static async Task RefreshAsync(ContentExplorerTreeViewModel viewModel, Action startFetch)
        {
            startFetch();
            for (int i = 0; i < 500 && viewModel.LoadingUIHandler.IsLoading; i++)
            {
                await Task.Delay(10);
            }
        }

        public static TreeDirectoryItemViewModel<TreeFileItemViewModel> Group(ContentExplorerTreeViewModel viewModel, params string[] names)
        {
            var group = viewModel.TreeTopDir;
            foreach (string name in names)
            {
                group = group.SubGroups.Cast<TreeDirectoryItemViewModel<TreeFileItemViewModel>>().Single(x => x.DisplayName == name);
            }

            return group;
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
