/*
 * Tests file operations on the tree built from a temporary solution: renaming files and
 * multi-folder nodes, deleting, copying and cutting. Each test starts from a fresh TestSolution
 * and view model, finds nodes with TestSolution.Group and checks the disk directly after each
 * command.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ContentExplorer.Commands;
using SharedExplorer;
using SharedExplorer.Commands.UpdateTreeItemCommands;
using Xunit;

namespace ContentExplorer.Tests
{
    public class FileOperationTests
    {
        [Fact]
        public async Task Rename_KeepsTheFileExtensionAndRenamesEveryFolderOfANode()
        {
            using var solution = new TestSolution();
            var viewModel = await solution.ViewModelAsync();
            var entities = TestSolution.Group(viewModel, "Entities");
            var zebra = entities.Items.Single(x => x.DisplayName == "ZebraEntity.xml");

            Assert.True(zebra.RenameFileCommand.CanExecute("Lion"));
            // The extension is kept and no suffix is added back: ZebraEntity.xml renamed to Lion
            // becomes Lion.xml.
            zebra.RenameFileCommand.Execute("Lion");
            Assert.True(File.Exists(solution.Content("Sales", "Server", "Entities", "Lion.xml")));

            Assert.True(entities.RenameDirectoryCommand.CanExecute("Things"));
            // The Entities node merges same-named folders from several modules and projects, so
            // the rename reaches all of them, including the legacy module's folder.
            solution.Service.Rename(entities.ContentDirectories.Select(x => x.Info), "Things");
            Assert.True(File.Exists(solution.Content("Stock", "Server", "Things", "Filters", "AppleFilter.cs")));
            Assert.True(File.Exists(Path.Combine(solution.Root, "FenveLioRD", "Modules", "Legacy", "Server", "Content", "Things", "MangoEntity.xml")));
        }

        [Fact]
        public async Task Delete_RemovesAFileAndEveryFolderOfANode()
        {
            using var solution = new TestSolution();
            var viewModel = await solution.ViewModelAsync();
            var entities = TestSolution.Group(viewModel, "Entities");
            var apple = entities.Items.Single(x => x.DisplayName == "AppleEntity.xml");

            // After deletion apple still holds its path, which the following checks use.
            new DeleteFileCommand(apple, solution.Service).Execute();
            Assert.False(File.Exists(apple.FullPath));
            var open = new OpenFileCommand(new ContentFileInfo(apple.FullPath, null, null));
            Assert.False(open.CanExecute());
            Assert.Equal("File does not exist", open.CanNotExecuteReason);

            var deleteFolders = new DeleteFolderCommand(entities, solution.Service);
            // DeleteFolderCommand acts on every content folder of the node, across modules.
            Assert.True(deleteFolders.CanExecute());
            deleteFolders.Execute();
            Assert.All(entities.ContentDirectories, x => Assert.False(Directory.Exists(x.FullName)));

            // A node built by hand has no content folders, so AddDirectoryCommand refuses with the
            // first reason; linking a folder that was just deleted gives the second.
            var node = new TreeDirectoryItemViewModel<TreeFileItemViewModel>();
            var addDirectory = new AddDirectoryCommand(node, solution.Service);
            Assert.False(addDirectory.CanExecute());
            Assert.Equal("Command does not have linked directories", addDirectory.CanNotExecuteReason);
            node.ContentDirectories.Add(new ContentDirectoryInfo(entities.ContentDirectories[0].FullName));
            Assert.False(addDirectory.CanExecute());
            Assert.Equal("Directory does not exist", addDirectory.CanNotExecuteReason);
        }

        [Fact]
        public async Task CopyAndCut_PrepareThePaste()
        {
            using var solution = new TestSolution();
            var viewModel = await solution.ViewModelAsync();
            var service = solution.Service;
            var apple = TestSolution.Group(viewModel, "Entities").Items.Single(x => x.DisplayName == "AppleEntity.xml");
            string views = solution.Content("Stock", "Client", "Views");

            // A content file passes, while the solution file at the root does not.
            Assert.True(service.ValidateFilePath(apple.FullPath));
            Assert.False(service.ValidateFilePath(Path.Combine(solution.Root, "AC.sln")));
            service.Copy(apple.FullPath, views);
            Assert.True(File.Exists(Path.Combine(views, "AppleEntity.xml")));
            // Copying again into the same folder throws IOException instead of overwriting.
            Assert.Throws<IOException>(() => service.Copy(apple.FullPath, views));
            // The top node's single item is RootFile.cs in Sales/Server; copying onto a file's
            // info puts the copy in that file's folder.
            var rootFile = viewModel.TreeTopDir.Items.Single();
            service.Copy(apple.FullPath, rootFile.Info);
            Assert.True(File.Exists(solution.Content("Sales", "Server", "AppleEntity.xml")));

            var cut = new CutFileCommand(apple);
            Assert.True(cut.CanExecute());
            cut.Execute();
            Assert.True(apple.IsCut);
            // IsCut writes through to the shared ContentFileInfo, so the service's item carries
            // the flag too.
            Assert.True(service.GetItem(apple.FullPath).IsCut);
        }
    }
}
