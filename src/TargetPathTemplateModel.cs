/*
 * Models the choice of target directories by display text. Each directory is keyed by a string
 * built from its module and project, with " (Legacy)" added for legacy modules, or by its full
 * path when it has no module. These keys are the options shown, and SelectedDirectories holds the
 * chosen keys. SelectedDirectoryInfos resolves those keys back to directories.
 * SelectionChangedCommand raises TargetPathChanged, which listeners such as TextListTemplateModel
 * use to recompute file paths. HasNoTargetOptions turns on the fallback message when the list is
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ContentExplorer
{
    public class TargetPathTemplateModel : NotificationObject
    {
        protected Dictionary<string, ContentDirectoryInfo> m_targetDirectoryOptions;
        private ObservableCollection<string> m_options;
        public ObservableCollection<string> TargetDirectoryOptions
        {
            get => m_options;
            set
            {
                // HasNoTargetOptions depends on both the options and the message, so each of their
                // setters also raises it.
                SetAndRaise(ref m_options, value, nameof(TargetDirectoryOptions));
                RaisePropertyChanged(nameof(HasNoTargetOptions));
            }
        }
        public List<string> SelectedDirectories
        {
            get => m_selectedDirectories;
            // Assigning null is ignored and keeps the current list.
            set { m_selectedDirectories = value ?? m_selectedDirectories; }
        }

        public event EventHandler TargetPathChanged;
        public System.Windows.Input.ICommand SelectionChangedCommand { get; set; }

        public string NoTargetOptionsMessage
        {
            get => m_noTargetOptionsMessage;
            set
            {
                SetAndRaise(ref m_noTargetOptionsMessage, value, nameof(NoTargetOptionsMessage));
                RaisePropertyChanged(nameof(HasNoTargetOptions));
            }
        }
        /// <summary>
        /// True only when the message is non-empty and the options are null or empty; an empty
        /// message hides it even with no options.
        /// </summary>
        public bool HasNoTargetOptions => !string.IsNullOrEmpty(NoTargetOptionsMessage) && TargetDirectoryOptions?.Any() != true;
        public List<ContentDirectoryInfo> SelectedDirectoryInfos
        {
            get
            {
                // Passes the selected keys to GetMultiple and copies the result into a new list on
                // every read.
                return m_targetDirectoryOptions.GetMultiple(SelectedDirectories.ToArray()).ToList();
            }
        }

        private List<string> m_selectedDirectories = new();
        private string m_noTargetOptionsMessage = "No target available. Create target manually. Most files must be created to project \"Server\"";

        public TargetPathTemplateModel(List<ContentDirectoryInfo> targets)
        {
            // The command parameter becomes the event sender; the event args carry no data.
            SelectionChangedCommand = new RelayCommand(x => TargetPathChanged?.Invoke(x, new EventArgs()));

            Func<ContentDirectoryInfo, string> keySelector = (ContentDirectoryInfo dirInfo) =>
            {
                // With a module whose ToString gives "Sales" and project "Server", the key is
                // "Sales (Server)", or "Sales (Server) (Legacy)" when IsLegacy is true.
                var displayKey = dirInfo.Module == null ? dirInfo.FullName : dirInfo.Module.ToString() + " (" + dirInfo.Module.ModuleProject + ")";
                if (dirInfo.Module?.IsLegacy == true)
                {
                    displayKey += " (Legacy)";
                }

                return displayKey;
            };

            // Display text is the dictionary key, so two directories that produce the same text
            // make ToDictionary throw ArgumentException.
            m_targetDirectoryOptions = targets.ToDictionary(keySelector, dirInfo => dirInfo);
            TargetDirectoryOptions = new ObservableCollection<string>(m_targetDirectoryOptions.Keys);
            // A single option is preselected, so single-choice dialogs start with a valid target.
            if (TargetDirectoryOptions.Count == 1)
            {
                var soleOption = TargetDirectoryOptions[0];
                SelectedDirectories.Clear();
                SelectedDirectories.Add(soleOption);
            }
        }
    }
}
