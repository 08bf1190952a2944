using System;
using System.Collections.Generic;

namespace ContentExplorer.Content.Model
{
    /// <summary>
    /// Container for a object that can be selected
    /// </summary>
    public class SelectableObjComboBox : NotificationObject
    {
        private bool _selected;
        private string _name;
        public Guid Id { get; }
        public bool IsSelected
        {
            get => _selected;
            set => SetAndRaise(ref _selected, value, nameof(IsSelected));
        }

        public string Name
        {
            get => _name;
            set => SetAndRaise(ref _name, value, nameof(Name));
        }

        public SelectableObjComboBox(Guid id, string name, bool isSelected)
        {
            Id = id;
            Name = name;
            IsSelected = isSelected;
        }

        public SelectableObjComboBox(string name)
        {
            Name = name;
        }

        public SelectableObjComboBox(string name, bool isSelected)
        {
            IsSelected = isSelected;
            Name = name;
        }

        /// <summary>
        /// Make a copy of current object
        /// </summary>
        /// <returns>New instance of a equivalent</returns>
        public SelectableObjComboBox Clone()
        {
            return (SelectableObjComboBox)MemberwiseClone();
        }
    }

    /// <summary>
    /// Comparer for ITreeFileItems by name
    /// </summary>
    public class TreeFileItemNameComparer : Comparer<SharedExplorer.TreeFileItemViewModel>
    {
        public override int Compare(SharedExplorer.TreeFileItemViewModel x, SharedExplorer.TreeFileItemViewModel y)
        {
            return x.DisplayName.CompareTo(y.DisplayName);
        }
    }

    /// <summary>
    /// Comparer for ITreeFileItems by module first and then by name
    /// </summary>
    public class TreeFileItemModuleThenNameComparer : Comparer<SharedExplorer.TreeFileItemViewModel>
    {
        public override int Compare(SharedExplorer.TreeFileItemViewModel x, SharedExplorer.TreeFileItemViewModel y)
        {
            // Sort by moduleName
            int result = x.ModuleInfo?.MainModule.CompareTo(y.ModuleInfo?.MainModule) ?? 0;
            if (result != 0)
            {
                return result;
            }

            // Sort by display name
            return x.DisplayName.CompareTo(y.DisplayName);
        }
    }

    /// <summary>
    /// Comparer for ITreeFileItems by module project first and then by name
    /// </summary>
    public class TreeFileItemModuleProjectThenNameComparer : Comparer<SharedExplorer.TreeFileItemViewModel>
    {
        public override int Compare(SharedExplorer.TreeFileItemViewModel x, SharedExplorer.TreeFileItemViewModel y)
        {
            // Sort by module project
            int result = x.ModuleInfo?.ModuleProject.CompareTo(y.ModuleInfo?.ModuleProject) ?? 0;
            if (result != 0)
            {
                return result;
            }

            // Sort by display name
            return x.DisplayName.CompareTo(y.DisplayName);
        }
    }
}
