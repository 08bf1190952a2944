/*
 * Dialog view model that creates a directory of the entered name in every selected target. When no
 * target options are given, it offers a Content directory under every pair of module path and
 * module project.
 */
using System.Collections.Generic;
using System.Linq;

namespace ContentExplorer.CreateDialogs
{
    /// <summary>
    /// View model for the create directory dialog
    /// </summary>
    public class CreateDirectoryDialogViewModel : CreateDialogMultiTargetViewModelBase
    {
        #region Properties and constructors

        /// <summary>
        /// Omitting targetDirectoryOptions passes null to the base through the ?. operator, and the
        /// filter below treats null as a request for the default directory set.
        /// </summary>
        public CreateDirectoryDialogViewModel(Helpers.TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions=null)
            : base(treeItemService, targetDirectoryOptions?.ContentDirectories)
        {
            this.TitleText = "Create new directory";

            this.FileNameCaption = "Directory name:";

            this.TextListModel.TextListCaption = "Directories to be created";
        }
        #endregion

        /// <summary>
        /// Filter the given directory options for the target path selection
        /// </summary>
        public override IEnumerable<ContentDirectoryInfo> TargetDirectoryOptionsFilter(List<ContentDirectoryInfo> source)
        {
            if (source == null)
            {
                List<ContentDirectoryInfo> directories = new List<ContentDirectoryInfo>();

                var modulesProjects = m_treeItemService.ModuleProjects;

                foreach (var modulePath in m_treeItemService.ModulePaths)
                {
                    // Each module path is paired with every project, path first: two paths and
                    // three projects give six entries, each of the form modulePath/proj/Content.
                    directories.AddRange(modulesProjects.Select(proj => new ContentDirectoryInfo(System.IO.Path.Combine(modulePath, proj, "Content"))));
                }

                return directories;
            }

            return source;
        }

        protected override bool ExecuteYesCommand(object parameter, List<SelectedTarget> selectedTargets)
        {
            // Create the directory in each selected target directory
            m_treeItemService.CreateFolder(selectedTargets.Select(x => x.FullName), this.FileNameValue);
            // Returns false, where the single-target dialogs return true after creating their
            // file.
            return false;
        }
    }
}
