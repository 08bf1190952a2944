/*
 * Serves as the base for "create new" dialogs: it owns the TextListTemplateModel that turns
 * selected directories and typed names into target paths, and seals the Yes command so every
 * subclass goes through one flow. That flow computes the paths, hands them to the overridable
 * ExecuteYesCommand(p, targets), and on success opens a few of the created files in Visual Studio.
 */
using ContentExplorer.Helpers;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ContentExplorer
{
    public abstract class CreateDialogViewModelBase : YesNoDialogViewModelBase
    {
        public TextListTemplateModel TextListModel { get; }
        protected readonly TreeItemService m_treeItemService;

        public CreateDialogViewModelBase(TreeItemService treeItemService)
        {
            m_treeItemService = treeItemService;
            TextListModel = new TextListTemplateModel();
            TitleText = "Create new";
            YesText = "Create";
        }

        protected List<string> GetFileTexts()
        {
            return TextListModel.TextList.ToList();
        }

        /// <summary>
        /// The default keeps every option unchanged; subclasses may narrow the list shown in the
        /// target selector.
        /// </summary>
        public virtual IEnumerable<ContentDirectoryInfo> TargetDirectoryOptionsFilter(List<ContentDirectoryInfo> source) => source;

        protected sealed override void ExecuteYesCommand(object p)
        {
            // Computed once, so the same list is used both for creating and for opening the files.
            var selectedTargets = TextListModel.GetFullNames();

            // The count test runs only after the overload has run and returned true; the default
            // overload returns false, so nothing opens. With four or more targets no file is
            // opened.
            if (ExecuteYesCommand(p, selectedTargets) && selectedTargets.Count < 4)
            {
                foreach (var selectedTarget in selectedTargets)
                {
                    string fullName = selectedTarget.FullName;
                    // Only files with these exact extensions that now exist on disk are opened;
                    // the array comparison is case-sensitive, so ".XML" is skipped.
                    if (!new string[] { ".cs", ".xml", ".xaml" }.Contains(Path.GetExtension(fullName))
                        || !File.Exists(fullName))
                        continue;

                    VisualStudioServiceHandler.OpenDocument(fullName);
                }
            }
        }

        protected virtual bool ExecuteYesCommand(object p, List<SelectedTarget> selectedTargets) => false;
    }
}
