/*
 * Tree node models for the explorer: a bindable base item with name, path, selection, expansion
 * and cut flags, and file, expandable file, directory and virtual directory kinds built on it.
 * Every setter goes through SetAndRaise so bound views see changes. The clone methods start from
 * MemberwiseClone, then replace the Items collection of container nodes and fill it by recursing
 * into child containers.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace ContentExplorer.Content.Model
{
    public class Item : NotificationObject
    {
        private string m_name;
        public string Name
        {
            get
            {
                return m_name;
            }
            set {
                SetAndRaise(ref m_name, value);
            }
        }

        private string m_path;
        public string Path
        {
            get
            {
                return m_path;
            }
            set {
                SetAndRaise(ref m_path, value);
            }
        }

        private bool _isSelected = false;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                SetAndRaise(ref _isSelected, value);
            }
        }

        private bool _isExpanded = false;
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                SetAndRaise(ref _isExpanded, value);
            }
        }

        /// <summary>
        /// Stored and raised separately from IsSelected; setting one never changes the other.
        /// </summary>
        private bool _selectedItem = false;
        public bool SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set {
                SetAndRaise(ref _selectedItem, value);
            }
        }

        private bool _isCutItem = false;
        public bool IsCutItem
        {
            get
            {
                return _isCutItem;
            }
            set
            {
                SetAndRaise(ref _isCutItem, value); 
            }
        }

        public Item()
        {
        }

        /// <summary>
        /// MemberwiseClone copies fields only, so for the container subclasses the copy points at
        /// the same Items collection as the source.
        /// </summary>
        public Item Clone()
        {
            return (Item) this.MemberwiseClone();
        }
    }

    public class FileItem : Item
    {
        /// <summary>
        /// Editing controls start collapsed, while NotEditingVisibility starts at the enum default,
        /// Visible.
        /// </summary>
        private Visibility m_editingVisibility = Visibility.Collapsed;
        public Visibility EditingVisibility
        {
            get
            {
                return m_editingVisibility;
            }
            set {
                SetAndRaise(ref m_editingVisibility, value);
            }
        }
        private Visibility m_notEditingVisibility;
        public Visibility NotEditingVisibility
        {
            get
            {
                return m_notEditingVisibility;
            }
            set {
                SetAndRaise(ref m_notEditingVisibility, value);
            }
        }
    }

    public class ExpandedFileItem : FileItem, IItemWithItemContainer
    {
        private ObservableCollection<Item> m_items = new ObservableCollection<Item>();
        public ObservableCollection<Item> Items
        {
            get
            {
                return m_items;
            }
            set
            {
                SetAndRaise(ref m_items, value);
            }
        }

        /// <summary>
        /// Uses reflection to copy every public property of fi whose name also exists on this type,
        /// so the node starts with the file's name, path, flags and visibilities. If fi is itself
        /// an ExpandedFileItem, its Items reference is copied as well.
        /// </summary>
        public ExpandedFileItem(FileItem fi)
        {
            foreach (var propertyInfo in fi.GetType().GetProperties()) {
               var property = this.GetType().GetProperty(propertyInfo.Name);
               var value = propertyInfo.GetValue(fi, null);
                if (property is null)
                    continue;

                property.SetValue(this, value);
            }                  
        }
        
        /// <summary>
        /// Deep copy of a node with children. Each ExpandedFileItem child is copied recursively if
        /// it has children of its own, and otherwise gets a fresh empty collection. Children of any
        /// other type go through Item.Clone.
        /// </summary>
        public ExpandedFileItem DeepClone()
        {
            var clone = (ExpandedFileItem)this.MemberwiseClone();
            // Replaces the reference left by MemberwiseClone, so adding to the clone does not
            // touch the source.
            clone.Items = new ObservableCollection<Item>();
            foreach (var item in this.Items)
            {
                if (item is ExpandedFileItem efi)
                {
                    if (efi.Items.Count > 0)
                    {
                        var cloneEFI = efi.DeepClone();
                        clone.Items.Add(cloneEFI);
                    }
                    else
                    {
                        var cloneEFI = efi.ShallowClone();
                        clone.Items.Add(cloneEFI);
                    }
                }
                else
                {
                    clone.Items.Add(item.Clone());
                }
            }

            return clone;
        }

        /// <summary>
        /// Used for childless expanded files so the copy gets its own empty collection.
        /// </summary>
        private ExpandedFileItem ShallowClone()
        {
            var clone = (ExpandedFileItem)this.MemberwiseClone();
            clone.Items = new ObservableCollection<Item>();
            return clone;
        }
    }

    public class DirectoryItem : Item, IItemWithItemContainer
    {
        private ObservableCollection<Item> m_items = new ObservableCollection<Item>();
        public ObservableCollection<Item> Items
        {
            get
            {
                return m_items;
            }
            set {
                SetAndRaise(ref m_items, value);
            }
        }

        public DirectoryItem()
        {
        }

        /// <summary>
        /// Recursively copies the subtree. Directories and expanded files go through their own
        /// DeepClone, so each gets its own Items collection. Everything else goes through
        /// Item.Clone.
        /// </summary>
        public DirectoryItem DeepClone()
        {
            var clone = (DirectoryItem)this.MemberwiseClone();
            clone.Items = new ObservableCollection<Item>();
            if (this.Items.Count > 0)
            {
                foreach (var item in Items)
                {
                    if (item is DirectoryItem di)
                    {
                        var cloneDI = di.DeepClone();
                        clone.Items.Add(cloneDI);
                        // Skips the generic Clone below so the same child is not added twice.
                        continue;
                    }
                    if (item is ExpandedFileItem efi)
                    {
                        var cloneEFI = efi.DeepClone();
                        clone.Items.Add(cloneEFI);
                        continue;
                    }
                    var cloneItem = item.Clone();
                    clone.Items.Add(cloneItem);
                }
            }
            return clone;
        }

        /// <summary>
        /// Unlike DeepClone, the copy keeps the same Items collection, so changes to its children
        /// show in the source too.
        /// </summary>
        public DirectoryItem ShallowClone()
        {
            return (DirectoryItem)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// DeepClone on this type still yields a VirtualDirectoryItem, because MemberwiseClone keeps the
    /// runtime type and copies the Type field.
    /// </summary>
    public class VirtualDirectoryItem : DirectoryItem
    {
        private string type;
        public string Type
        {
            get
            {
                return type;
            }
            set {
                SetAndRaise(ref type, value);
            }
        }

        public VirtualDirectoryItem()
        {
        }
    }
}
