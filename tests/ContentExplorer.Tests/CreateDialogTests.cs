/*
 * Tests the create dialogs against a temporary solution: each dialog must validate its input,
 * offer target folders and write its files with the module's names filled in. The helpers are used
 * in a fixed order for each dialog: Select chooses target folders, CanNotCreateReason sets the
 * file name and checks YesCommand, then CreateFiles runs the file-writing part of the Yes command
 * by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ContentExplorer.CreateDialogs;
using Xunit;

namespace ContentExplorer.Tests
{
    public class CreateDialogTests
    {
        /// <summary>
        /// The dialog's own part of its Yes command; the rest opens the files in Visual Studio.
        /// </summary>
        private static void CreateFiles(CreateDialogViewModelBase dialog)
        {
            // Picks the ExecuteYesCommand overload by its exact parameter types; GetFullNames
            // supplies the targets built from the current name and the chosen folders.
            typeof(CreateDialogViewModelBase)
                .GetMethod("ExecuteYesCommand", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(List<SelectedTarget>) }, null)
                .Invoke(dialog, new object[] { null, dialog.TextListModel.GetFullNames() });
        }

        /// <summary>
        /// Each part must match exactly one option of the dialog's single target path model, or
        /// Single throws; the matches are appended to the selected directories.
        /// </summary>
        private static void Select(CreateDialogViewModelBase dialog, params string[] optionParts)
        {
            var targetPath = dialog.TextListModel.TargetPathModels.Single();
            targetPath.SelectedDirectories.AddRange(optionParts.Select(part => targetPath.TargetDirectoryOptions.Single(x => x.Contains(part))));
        }

        /// <summary>
        /// Sets the single file name input and checks that YesCommand can run exactly when no
        /// reason is given, so every call also tests that the two agree; returns the reason, or
        /// null when creation is allowed.
        /// </summary>
        private static string CanNotCreateReason(CreateDialogViewModelBase dialog, string name)
        {
            dialog.TextListModel.FileNameInputs.Single().FileNameValue = name;
            bool canExecute = dialog.YesCommand.CanExecute(null);
            Assert.Equal(dialog.CanNotExecuteYesCommandReason == null, canExecute);
            return dialog.CanNotExecuteYesCommandReason;
        }

        [Fact]
        public async Task EveryCreateDialog_WritesItsFileFromItsTemplate()
        {
            using var solution = new TestSolution();
            var viewModel = await solution.ViewModelAsync();
            var service = solution.Service;
            var shared = TestSolution.Group(viewModel, "Shared");
            // Each case holds the dialog factory, option parts naming target folders (null adds no
            // selection), extra text the file must contain, and file patterns written as
            // Project/FileName with {0} for the typed name.
            var cases = new (Func<CreateDialogViewModelBase> Create, string[] Targets, string Text, string[] Files)[]
            {
                (() => new CreateEntityDialogViewModel(service, shared), null, null, new[] { "Server/{0}Entity.xml" }),
                (() => new CreateEntityExtensionDialogViewModel(service, shared), null, null, new[] { "Server/{0}Extension.xml" }),
                (() => new CreateCalculatedPropertyDialogViewModel(service, shared) { PropertyNameValue = "total" }, null, "Total", new[] { "Server/{0}.cs" }),
                (() => new CreateFilterDialogViewModel(service, shared), null, null, new[] { "Server/{0}.cs" }),
                (() => new CreateOrderOptionDialogViewModel(service, shared), null, null, new[] { "Server/{0}OrderOption.cs" }),
                (() => new CreateValidatorDialogViewModel(service, shared), null, null, new[] { "Server/{0}.cs" }),
                (() => new CreateCardViewDialogViewModel(service, shared), null, null, new[] { "Server/{0}CardView.xml" }),
                (() => new CreateCardViewExtensionDialogViewModel(service, shared), null, null, new[] { "Server/{0}CardViewExtension.xml" }),
                (() => new CreateRegisterViewDialogViewModel(service, shared), null, null, new[] { "Server/{0}RegisterView.xml" }),
                (() => new CreateRegisterViewExtensionDialogViewModel(service, shared), null, null, new[] { "Server/{0}RegisterViewExtension.xml" }),
                (() => new CreateCardViewModelExtensionDialogViewModel(service, shared), new[] { "(Client)" }, null, new[] { "Client/{0}CardViewModelExtension.cs" }),
                (() => new CreateCardViewModelExtensionDialogViewModel(service, shared), new[] { "(Server)" }, null, new[] { "Server/{0}CardViewModelExtension.cs" }),
                (() => new CreateApplicationServiceDialogViewModel(service, shared), null, null, new[] { "Server/{0}ApplicationService.cs" }),
                (() => new CreateBackgroundProcessDialogViewModel(service, shared), null, null, new[] { "Server/{0}BackgroundProcess.cs" }),
                (() => new CreateRequestDialogViewModel(service, shared), new[] { "(ClientServerInterface)", "(Server)" }, null,
                    new[] { "ClientServerInterface/{0}Command.cs", "Server/{0}CommandHandler.cs" }),
                (() => new CreateRequestDialogViewModel(service, shared) { SelectedRadioButton = "Query", GenerateResponse = true }, new[] { "(ClientServerInterface)", "(Server)" }, "QueryResponse",
                    new[] { "ClientServerInterface/{0}Query.cs", "Server/{0}QueryHandler.cs" }),
                (() => new CreateDomainObjectDialogViewModel(service, shared), null, null, new[] { "ClientServerInterface/{0}.cs" }),
                (() => new CreateDBObjectDialogViewModel(service, shared), new[] { "(ServerDatabase)" }, null, new[] { "ServerDatabase/Db{0}.cs" }),
                (() => new CreateDomainServiceDialogViewModel(service, shared), null, null, new[] { "Server/{0}DomainService.cs" }),
                (() => new CreateRepositoryDialogViewModel(service, shared), null, null, new[] { "Server/{0}Repository.cs" }),
                (() => new CreateTaskManagerDialogViewModel(service, shared), null, null, new[] { "Server/{0}TaskManager.cs" }),
                (() => new CreateTestsDialogViewModel(service, shared), null, null, new[] { "Tests/{0}.cs" }),
                (() => new CreateViewDialogViewModel(service, shared), null, null, new[] { "Server/{0}DialogView.xml" }),
            };

            for (int i = 0; i < cases.Length; i++)
            {
                var (create, targets, text, files) = cases[i];
                // The name is typed in lower case, while the written file must contain Case
                // followed by the index, so for i = 3 the name case3 must appear as Case3.
                string name = "case" + i;
                var dialog = create();
                // Cases without targets rely on the folders the dialog already has selected.
                Select(dialog, targets ?? new string[0]);
                Assert.Null(CanNotCreateReason(dialog, name));

                CreateFiles(dialog);

                foreach (string file in files)
                {
                    // For i = 4 the pattern Server/{0}OrderOption.cs becomes
                    // Server/case4OrderOption.cs, read from Sales/Server/Shared, the Shared node's
                    // folder in that project.
                    string[] parts = string.Format(file, name).Split('/');
                    string contents = File.ReadAllText(solution.Content("Sales", parts[0], "Shared", parts[1]));
                    Assert.Contains("Case" + i, contents);
                    // When no extra text is given the check falls back to Case, which the previous
                    // assert already covers.
                    Assert.Contains(text ?? "Case", contents);
                    // The written file must contain none of the underscore-wrapped names used in
                    // the template sources, such as _Name_.
                    Assert.DoesNotMatch("_(Module|ModuleProject|Name|name|NameSuffix|Property)_", contents);
                }
            }
        }

        [Fact]
        public async Task CreateDialog_ChecksTargetNameAndExistingFile()
        {
            using var solution = new TestSolution();
            var viewModel = await solution.ViewModelAsync();
            var dialog = new CreateEntityDialogViewModel(solution.Service, TestSolution.Group(viewModel, "Entities"));

            // The Entities node spans three content folders, so the dialog offers three target
            // options and starts with none selected.
            Assert.Equal(3, dialog.TargetPathModel.TargetDirectoryOptions.Count);
            Assert.Equal("No target path is selected", CanNotCreateReason(dialog, "Lion"));
            Select(dialog, "Sales");
            // Once a target is chosen, the reason moves on to the name itself.
            Assert.Equal("File name is missing", CanNotCreateReason(dialog, ""));
            Assert.Equal("File name contains invalid characters", CanNotCreateReason(dialog, "Li/on"));
            // Zebra becomes ZebraEntity.xml through the dialog's suffix and collides with the
            // existing file in Sales/Server/Entities.
            Assert.Equal($"File with name ZebraEntity.xml already exists in {solution.Content("Sales", "Server", "Entities")}", CanNotCreateReason(dialog, "Zebra"));
            Assert.Null(CanNotCreateReason(dialog, "Lion"));
            // TextList shows the final file name with the Entity suffix and the .xml extension
            // added.
            Assert.Equal(new[] { "LionEntity.xml" }, dialog.TextListModel.TextList);

            var calculatedProperty = new CreateCalculatedPropertyDialogViewModel(solution.Service, TestSolution.Group(viewModel, "Entities"));
            Select(calculatedProperty, "Stock");
            // A calculated property also needs its property name, which blocks creation even when
            // the file name is valid.
            Assert.Equal("Property name is missing", CanNotCreateReason(calculatedProperty, "Lion"));
        }

        [Fact]
        public async Task DirectoryDialogs_CreateTheFolderInEachChosenParent()
        {
            using var solution = new TestSolution();
            var viewModel = await solution.ViewModelAsync();

            // Choosing Server and Client creates Sub in the Shared folder of both projects and of
            // no other project, such as Tests.
            var addDirectory = new CreateDirectoryDialogViewModel(solution.Service, TestSolution.Group(viewModel, "Shared"));
            Select(addDirectory, "(Server)", "(Client)");
            Assert.Null(CanNotCreateReason(addDirectory, "Sub"));
            CreateFiles(addDirectory);
            Assert.True(Directory.Exists(solution.Content("Sales", "Server", "Shared", "Sub")));
            Assert.True(Directory.Exists(solution.Content("Sales", "Client", "Shared", "Sub")));
            Assert.False(Directory.Exists(solution.Content("Sales", "Tests", "Shared", "Sub")));

            // A new root folder may go to every project of every module.
            var rootFolder = new CreateDirectoryDialogViewModel(solution.Service);
            Assert.Equal(15, rootFolder.TargetPathModel.TargetDirectoryOptions.Count);
            Select(rootFolder, "Stock (Tests)");
            // The returned reason is ignored here; the call only sets the name before CreateFiles.
            CanNotCreateReason(rootFolder, "Top");
            CreateFiles(rootFolder);
            Assert.True(Directory.Exists(solution.Content("Stock", "Tests", "Top")));
        }
    }
}
