/*
 * Models a multi-selection of target directories for a combo box. Each directory is stored under a
 * new random Guid, so two directories that show the same text stay separate entries. The combo box
 * items carry that Guid with the display text. SelectedDirectories maps the selected items back to
 * directories through it. Because the Guids are regenerated per instance, only items created by
 * this instance resolve. When exactly one option exists, it starts out selected.
 */
using ContentExplorer.Content.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ContentExplorer
{
    public class TargetPathMultiTemplateModel : NotificationObject
    {
        /// <summary>
        /// The Guid key is shared with the matching SelectableObjComboBox item and is the only link
        /// between an item and its directory.
        /// </summary>
        private Dictionary<Guid, ContentDirectoryInfo> m_targetDirectoryOptions;
        private ObservableCollection<SelectableObjComboBox> m_options;
        /// <summary>
        /// Content 폴더 내 FullName
        /// </summary>
        public ObservableCollection<SelectableObjComboBox> TargetDirectoryOptions
        {
            get => m_options;
            set => SetAndRaise(ref m_options, value, nameof(TargetDirectoryOptions));
        }
        /// <summary>
        /// 선택된 Content 폴더 내 FullName
        /// </summary>
        public List<ContentDirectoryInfo> SelectedDirectories
        {
            // Builds a new list on each read, in the order of SelectedDirectoryOptions; an item
            // whose Guid is not in the dictionary throws KeyNotFoundException.
            get => SelectedDirectoryOptions.Select(x => m_targetDirectoryOptions[x.Id]).ToList();
        }
        /// <summary>
        /// The setter is public, so a replaced collection is the one read by SelectedDirectories.
        /// </summary>
        public ObservableCollection<SelectableObjComboBox> SelectedDirectoryOptions { get; set; } = new();

        public TargetPathMultiTemplateModel(List<ContentDirectoryInfo> targets)
        {
            m_targetDirectoryOptions = targets.ToDictionary(x => Guid.NewGuid(), x => x);
            Initialize();
        }
        public TargetPathMultiTemplateModel(IDirectoryInfoCollection targetDirectoryOptions)
        {
            // Uses the same Guid keying as the list constructor, applied to the collection's
            // content directories.
            m_targetDirectoryOptions = targetDirectoryOptions.ContentDirectories.ToDictionary(x => Guid.NewGuid(), x => x);
            Initialize();
        }

        private void Initialize()
        {
            TargetDirectoryOptions = new ObservableCollection<SelectableObjComboBox>(m_targetDirectoryOptions.Select(option =>
            {
                // Shows the module and its project when a module exists, otherwise the directory's
                // full path; unlike TargetPathTemplateModel, no legacy suffix is added.
                var displayKey = option.Value.Module == null ? option.Value.FullName : option.Value.Module.ToString() + " (" + option.Value.Module.ModuleProject + ")";
                return new SelectableObjComboBox(option.Key, displayKey, false);
            }));
            // A lone option is both marked IsSelected and added to the selection, so the combo box
            // and SelectedDirectories agree from the start.
            if (TargetDirectoryOptions.Count == 1)
            {
                var soleOption = TargetDirectoryOptions[0];
                soleOption.IsSelected = true;
                SelectedDirectoryOptions.Add(soleOption);
            }
        }
    }
}
