/*
 * Tests rules that need no file operations: how ModuleInfo reads module data from a path, how a
 * grouper pipeline treats items no grouper accepts, how folder comparers order nodes, when command
 * collections run, and how TreeHelper.UnionCollections merges. The ModuleInfo and comparer tests
 * only form paths under a temp folder, while the pipeline and command tests use a TestSolution on
 * disk.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ContentExplorer.Commands;
using ContentExplorer.Content.Model;
using ContentExplorer.Helpers;
using SharedExplorer;
using Xunit;

namespace ContentExplorer.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Used only to form paths for parsing and comparing.
        /// </summary>
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "ws");

        /// <summary>
        /// Builds Root/FenveLioRD/moduleFolder/rest; the first test shows that Module gives a
        /// normal module and Modules a legacy one.
        /// </summary>
        private static string ModulePath(string moduleFolder, params string[] rest)
        {
            return Path.Combine(new[] { Root, "FenveLioRD", moduleFolder }.Concat(rest).ToArray());
        }

        [Fact]
        public void ModuleInfo_ReadsModuleProjectAndLegacyFromThePath()
        {
            var module = ModuleInfo.Create(ModulePath("Module", "Sales", "Server", "Content", "Entities", "A.xml"));
            // ModulePath ends at the module folder, here Root/FenveLioRD/Module/Sales.
            Assert.Equal(("Sales", "Server", false, ModulePath("Module", "Sales")), (module.MainModule, module.ModuleProject, module.IsLegacy, module.ModulePath));

            var legacy = ModuleInfo.Create(ModulePath("Modules", "Old", "Client", "Content", "A.xml"));
            Assert.Equal(("Old", "Client", true), (legacy.MainModule, legacy.ModuleProject, legacy.IsLegacy));

            // Null for a path outside FenveLioRD, and for one that ends before a project folder.
            Assert.Null(ModuleInfo.Create(Path.Combine(Root, "Other", "Sales", "Server", "Content", "A.xml")));
            Assert.Null(ModuleInfo.Create(ModulePath("Module", "Sales")));
            // A path holding a second FenveLioRD/Module chain is rejected instead of picking
            // either module.
            Assert.Throws<NotSupportedException>(() => ModuleInfo.Create(ModulePath("Module", "Sales", "Server", "FenveLioRD", "Module", "B", "Server", "A.xml")));
        }

        /// <summary>
        /// A bare pipeline, so each test registers its own groupers.
        /// </summary>
        private class Pipeline : TreeFileItemGrouperPipelineBase
        {
        }

        private static string[] Names(IGroupResult group)
        {
            // Subgroups are listed by key and files by display name, in the group's own order.
            return group.AllItems.Select(x => x is IGroupResult sub ? sub.Key.ToString() : ((TreeFileItemViewModel)x).DisplayName).ToArray();
        }

        [Fact]
        public async Task GrouperPipeline_HandsOnKeepsOrDiscardsItemsWithoutAGroup()
        {
            using var solution = new TestSolution();
            var service = await solution.FetchAsync();
            string outside = Path.Combine(solution.Root, "FenveLioRD", "Module", "Sales", "Server", "Outside.cs");
            // Non-legacy Server files in path order, plus a hand-built Outside.cs item that
            // ModuleGrouper places in no module.
            var items = service.GetAllItems().Where(x => x.Info.Exists && x.ModuleInfo.ModuleProject == "Server" && !x.ModuleInfo.IsLegacy)
                .OrderBy(x => x.Info.FullName)
                .Concat(new[] { new ContentFileInfo(outside, null, new ContentPathInfo(Path.GetDirectoryName(outside))) })
                .Select(x => new TreeFileItemViewModel(x)).ToList();

            // By default an item the ModuleGrouper cannot group is handed on to the next grouper,
            // so Outside.cs ends up in a .cs group beside Sales and Stock.
            var handedOn = new Pipeline();
            handedOn.Register(new ModuleGrouper(), new FileExtensionGrouper());
            var top = handedOn.Operate(items);
            Assert.Equal(new[] { "Sales", "Stock", ".cs" }, Names(top));
            // Inside Sales the files are grouped by extension in turn.
            Assert.Equal(new[] { ".xml", ".cs" }, Names(top.SubGroups[0]));
            Assert.Equal(new[] { "Outside.cs" }, Names(top.SubGroups[2]));

            // With IgnoreNonGroupableItems the item stays at the top level as a plain file.
            var kept = new Pipeline { IgnoreNonGroupableItems = true };
            kept.Register(new ModuleGrouper(), new FileExtensionGrouper());
            Assert.Equal(new[] { "Sales", "Stock", "Outside.cs" }, Names(kept.Operate(items)));

            var discarded = new Pipeline();
            // DiscardNonGroupableItems on the grouper drops the item altogether.
            discarded.Register(new ModuleGrouper { DiscardNonGroupableItems = true });
            Assert.Equal(new[] { "Sales", "Stock" }, Names(discarded.Operate(items)));
        }

        /// <summary>
        /// Makes a node keyed by name, with one content folder Module/module/project/Content/name
        /// for each module/project pair.
        /// </summary>
        private static TreeDirectoryItemViewModel<TreeFileItemViewModel> Node(string name, params string[] moduleAndProjects)
        {
            var node = new TreeDirectoryItemViewModel<TreeFileItemViewModel> { Key = name };
            node.ContentDirectories.AddRange(moduleAndProjects.Select(x => x.Split('/'))
                .Select(x => new ContentDirectoryInfo(ModulePath("Module", x[0], x[1], "Content", name))));
            return node;
        }

        [Fact]
        public void FolderComparers_PutFoldersOfSeveralModulesOrProjectsFirst()
        {
            var a = Node("A", "Stock/Server");
            var b = Node("B", "Sales/Server", "Stock/Server");
            var c = Node("C", "Sales/Client");

            // By module, B comes first because its folders span two modules; C and A follow by
            // module, Sales before Stock.
            Assert.Equal(new[] { b, c, a }, new[] { a, b, c }.OrderBy(x => x, new TreeDirectoryItemModuleThenNameComparer()));
            // By project, B's folders share one project, so B is not moved ahead: C in Client
            // sorts before the Server nodes, then A before B by name.
            Assert.Equal(new[] { c, a, b }, new[] { a, b, c }.OrderBy(x => x, new TreeDirectoryItemModuleProjectThenNameComparer()));

            // Folders outside any module fall back to their names.
            var d = new TreeDirectoryItemViewModel<TreeFileItemViewModel> { Key = "D" };
            d.ContentDirectories.Add(new ContentDirectoryInfo(Path.Combine(Root, "Other", "D")));
            // With no module data on either side, D (outside FenveLioRD) and E (no folders)
            // compare by name, so D < E.
            Assert.True(new TreeDirectoryItemModuleProjectThenNameComparer().Compare(d, Node("E")) < 0);

            // With ExplicitGroupIdentifier set, C sorts first under the name comparer, ahead of A
            // and B.
            c.ExplicitGroupIdentifier = "0";
            Assert.Equal(new[] { c, a, b }, new[] { a, b, c }.OrderBy(x => x, new TreeDirectoryItemNameComparer()));
        }

        /// <summary>
        /// A collection whose BeforeExecute always refuses, to check that Execute then runs none of
        /// its commands.
        /// </summary>
        private class RefusingCollection : OwnedCommandCollection<IFileEntry>
        {
            protected override bool BeforeExecute(IEnumerable<IFileEntry> owners)
            {
                return false;
            }
        }

        [Fact]
        public async Task CommandCollection_RunsOnlyWhenEveryCommandCanAndBeforeExecuteAllows()
        {
            using var solution = new TestSolution();
            var service = await solution.FetchAsync();
            var files = service.GetAllItems().Where(x => x.Info.Exists).Take(2).ToList();
            var missing = new ContentFileInfo(Path.Combine(solution.Root, "Missing.xml"), null, null);

            var collection = new OwnedCommandCollection();
            // The second command targets a missing file, so the whole collection cannot run and
            // reports that command's reason.
            collection.AddRange(new DeleteFileCommand(files[0], service), new DeleteFileCommand(missing, service));
            Assert.False(collection.CanExecute());
            Assert.Equal("File does not exist", collection.CanNotExecuteReason);

            var refusing = new RefusingCollection();
            refusing.AddRange(new DeleteFileCommand(files[0], service), new DeleteFileCommand(files[1], service));
            Assert.True(refusing.CanExecute());
            // CanExecute is true, yet BeforeExecute returning false stops both deletes, so the
            // file is still on disk.
            refusing.Execute();
            Assert.True(File.Exists(files[0].Info.FullName));

            var allowing = new OwnedCommandCollection();
            allowing.AddRange(new DeleteFileCommand(files[0], service), new DeleteFileCommand(files[1], service));
            allowing.Execute();
            Assert.False(File.Exists(files[0].Info.FullName) || File.Exists(files[1].Info.FullName));
        }

        [Fact]
        public void UnionCollections_AddsOnlyTheMissingItemsAfterTheOthers()
        {
            Item first = new Item { Name = "A" }, second = new Item { Name = "B" };
            var byName = new ObservableCollection<Item> { second };
            // UnionCollections appends only the items of the second collection that the first
            // lacks, after the existing ones: B stays first, A follows, and B is not added twice.
            TreeHelper.UnionCollections(byName, new ObservableCollection<Item> { first, second });
            Assert.Equal(new[] { second, first }, byName);
        }
    }
}
