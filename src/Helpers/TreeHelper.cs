/*
 * Static helpers that walk a tree of Item objects, in which directories and expanded files hold
 * child Items collections, using depth-first recursion and matching by exact Path string or by
 * Name. The finders return the first match, the collection that holds it, or the chain from a
 * match up to the top level. Filter and search build new trees in which shallow-cloned directories
 * hold only the matching files, and directories left empty are dropped. StateTransfer copies UI
 * flags from an old tree onto a rebuilt one, and RenameByDirectoryItem rewrites path segments in
 * place. The last two methods work on a WPF TreeView, finding the selected container or expanding
 * folders so that a file shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using ContentExplorer.Content.Model;

namespace ContentExplorer.Helpers
{
    public static class TreeHelper
    {
        public const string PathDelimiterClipboard = "&&&";

        public const string ContentFolderName = "Content";

        /// <summary>
        /// In FilterByModules, the path segment that follows the first segment equal to this name
        /// is read as a module name.
        /// </summary>
        public const string ContentModuleName = "Module";

    /// <summary>
    /// Find collection by current folder path.
    /// </summary>

    public static ObservableCollection<Item> FindItemsByCurrentFolderPath(ObservableCollection<Item> items, string path)
        {
            // Pre-order walk: a directory's own Path is checked before the walk descends into it,
            // and each earlier sibling's subtree is searched fully before the next sibling. Only
            // directories are entered, so children of file items are never searched. Returns null
            // when nothing matches, including for an empty collection.
            foreach (var item in items)
            {
                if (item is DirectoryItem directoryItem)
                {
                    if (directoryItem.Path == path)
                    {
                        // Returns the matching directory's own Items instance, not a copy, so
                        // anything added to the result shows up in the tree.
                        return directoryItem.Items;
                    }

                    // A null result from the subtree means no match there, so the walk goes on
                    // with the next sibling.
                    var result = FindItemsByCurrentFolderPath(directoryItem.Items, path);

                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Find folder.
        /// </summary>
        public static DirectoryItem FindDirectoryByCurrentFolderPath(ObservableCollection<Item> items, string path)
        {
            // Same walk as FindItemsByCurrentFolderPath, but it returns the directory itself
            // instead of its children.
            foreach (var item in items)
            {
                if (item is DirectoryItem directoryItem)
                {
                    if (directoryItem.Path == path)
                    {
                        return directoryItem;
                    }

                    DirectoryItem result = FindDirectoryByCurrentFolderPath(directoryItem.Items, path);

                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Find parents collection by folder path
        /// </summary>
        public static ObservableCollection<Item> FindParentItemsByFolder(ObservableCollection<Item> items, string path)
        {
            // Returns the collection that contains the matching directory, which is its list of
            // siblings. For example, with a top level of [A, B] where B.Path equals path, the
            // top-level collection itself is returned.
            foreach (var item in items)
            {
                if (item is DirectoryItem directoryItem)
                {
                    if (directoryItem.Path == path)
                    {
                        return items;
                    }

                    var result = FindParentItemsByFolder(directoryItem.Items, path);

                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Find parents collection by file path
        /// </summary>
        public static ObservableCollection<Item> FindCollectionByFilePath(ObservableCollection<Item> items, string path)
        {
            // The ExpandedFileItem branch comes first, so an item that matches it has its children
            // searched and skips the plain FileItem branch. A directory's own Path is never
            // compared here; directories are only descended into.
            foreach (var item in items)
            {
                if (item is ExpandedFileItem expandedFileItem)
                {
                    if (expandedFileItem.Path == path)
                    {
                        return items;
                    }

                    // A path that belongs to a child of an expanded file returns that expanded
                    // file's Items collection.
                    var result = FindCollectionByFilePath(expandedFileItem.Items, path);

                    if (result != null)
                    {
                        return result;
                    }
                }
                else if (item is FileItem fileItem)
                {
                    if (fileItem.Path == path)
                    {
                        return items;
                    }
                }
                else if (item is DirectoryItem directoryItem)
                {
                    var result = FindCollectionByFilePath(directoryItem.Items, path);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Appends each item of secondCollection that destinationCollection does not already
        /// contain, keeping its order. An item repeated in secondCollection is added once, because
        /// after the first copy is added, Contains finds it.
        /// </summary>
        public static void UnionCollections(ICollection<Item> destinationCollection, ObservableCollection<Item> secondCollection)
        {
            foreach (var item in secondCollection)
            {
                if (destinationCollection.Contains(item) == false)
                {
                    destinationCollection.Add(item);
                }
            }
        }

        /// <summary>
        /// Find folder containing file with path
        /// </summary>
        public static DirectoryItem FindFolderByFilePath(ObservableCollection<Item> items, string pathFile, DirectoryItem folderItem = null)
        {
            // folderItem carries the directory whose Items are being searched, so a match returns
            // that directory. A file at the top level matches while folderItem is still its
            // default null, so it gives the same result as no match. Only FileItem and
            // DirectoryItem entries are examined, and children of file items are not searched.
            foreach (var item in items)
            {
                if (item is FileItem fileItem)
                {
                    if (fileItem.Path == pathFile)
                    {
                        return folderItem;
                    }
                }
                else if (item is DirectoryItem directoryItem)
                {
                    var result = FindFolderByFilePath(directoryItem.Items, pathFile, directoryItem);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Find folder by path
        /// </summary>
        public static Item FindFolderByPath(ObservableCollection<Item> items, string searchPath)
        {
            // OfType keeps only directories at each level, so the result matches
            // FindDirectoryByCurrentFolderPath but is typed as Item.
            foreach (var item in items.OfType<DirectoryItem>())
            {
                if (item.Path == searchPath)
                {
                    return item;
                }

                var result = FindFolderByPath(item.Items, searchPath);

                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Find item by path
        /// </summary>
        public static Item FindItemByPath(ObservableCollection<Item> items, string searchPath)
        {
            // Any item type can match on its own Path before the walk descends. Children of both
            // expanded files and directories are searched, so a nested child of an expanded file
            // can be returned.
            foreach (var item in items)
            {
                if (item.Path == searchPath)
                {
                    return item;
                }

                if (item is ExpandedFileItem expandedFileItem)
                {
                    var result = FindItemByPath(expandedFileItem.Items, searchPath);

                    if (result != null)
                    {
                        return result;
                    }
                }
                else if (item is DirectoryItem directoryItem)
                {
                    var result = FindItemByPath(directoryItem.Items, searchPath);

                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Find item with all parents
        /// </summary>
        public static IList<Item> FindItemWithParentsByPath(ObservableCollection<Item> items, string searchPath)
        {
            // Builds the chain from the match up to the top level: the match comes first, then
            // each ancestor directory. Example: the top level holds A, A holds B, and B holds file
            // f with the searched path. The call for B returns [f], the call for A returns [f, B],
            // and the top-level call returns [f, B, A]. Returns an empty list, not null, when
            // nothing matches.
            var result = new List<Item>();

            foreach (var item in items)
            {
                if (item is DirectoryItem directoryItem)
                {
                    if (directoryItem.Path == searchPath)
                    {
                        result.Add(directoryItem);

                        // A directory that matches is not searched inside, and the loop goes on
                        // over its siblings, so matches in later siblings would also be appended.
                        continue;
                    }

                    var parents = FindItemWithParentsByPath(directoryItem.Items, searchPath);

                    if (parents != null && parents.Count > 0)
                    {
                        result.AddRange(parents);
                        result.Add(directoryItem);

                        continue;
                    }
                }
                else if (item is FileItem fileItem)
                {
                    if (fileItem.Path == searchPath)
                    {
                        result.Add(fileItem);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Collects every file at any depth whose Name contains search, ignoring case under the
        /// current culture. Directories themselves are never included, and children of file items
        /// are not visited.
        /// </summary>
        public static IList<FileItem> FindItemsByPartName(ObservableCollection<Item> items, string search)
        {
            var result = new List<FileItem>();

            foreach (var item in items)
            {
                if (item is DirectoryItem directoryItem)
                {
                    var parents = FindItemsByPartName(directoryItem.Items, search);

                    if (parents == null || parents.Any() == false)
                    {
                        continue;
                    }

                    result.AddRange(parents);
                }
                else if (item is FileItem fileItem)
                {
                    // An empty search matches every file, because IndexOf of an empty string
                    // returns 0. A null search makes IndexOf throw ArgumentNullException.
                    if (fileItem.Name.IndexOf(search, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        result.Add(fileItem);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Flattens the tree into a new collection of the files whose IsSelected is true, in
        /// depth-first order. A directory is never added itself, whatever its own IsSelected value.
        /// </summary>
        public static ObservableCollection<Item> FindIsCheckedItems(ObservableCollection<Item> items)
        {
            var result = new ObservableCollection<Item>();

            foreach (var item in items)
            {
                if (item is FileItem fileItem)
                {
                    if (fileItem.IsSelected == false)
                    {
                        continue;
                    }

                    result.Add(fileItem);
                }
                else if (item is DirectoryItem directoryItem)
                {
                    var deepItems = FindIsCheckedItems(directoryItem.Items);
                    foreach (var deepItem in deepItems)
                    {
                        result.Add(deepItem);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Renames the by directory item.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="oldName">The old name.</param>
        /// <param name="newName">The new name.</param>
        public static void RenameByDirectoryItem(IEnumerable<Item> items, string oldName, string newName)
        {
            // Only whole folder names of the path change, not names that merely contain the old one.
            string Rename(string path)
            {
                var separator = System.IO.Path.DirectorySeparatorChar;
                // Every segment equal to oldName is swapped. For example, with oldName "Old" and
                // newName "New", the path "C:\Content\Old\a.txt" becomes "C:\Content\New\a.txt",
                // while a segment such as "Older" stays the same.
                return string.Join(separator.ToString(), path.Split(separator).Select(x => x == oldName ? newName : x));
            }

            // Walks the whole tree without stopping at a first match, so every directory named
            // oldName is renamed wherever it sits.
            foreach (var item in items)
            {
                if (item is DirectoryItem directoryItem)
                {
                    if (directoryItem.Name == oldName)
                    {
                        directoryItem.Name = newName;
                    }
                    // The Path is rewritten even when this directory's Name did not match, because
                    // an ancestor segment may have been renamed.
                    directoryItem.Path = Rename(directoryItem.Path);
                    RenameByDirectoryItem(directoryItem.Items, oldName, newName);
                }
                else if (item is FileItem fileItem)
                {
                    // Only the Path of a file is rewritten; a file's Name is left as it is.
                    fileItem.Path = Rename(fileItem.Path);
                }
            }
        }

        /// <summary>
        /// Clears the selected item.
        /// </summary>
        /// <param name="items">The items.</param>
        public static ObservableCollection<Item> ClearSelectedItem(ObservableCollection<Item> items)
        {
            // Sets SelectedItem back to false. The walk descends into a directory only when that
            // directory itself was not selected.
            foreach (var item in items)
            {
                if (item is DirectoryItem directoryItem)
                {
                    if (directoryItem.SelectedItem)
                    {
                        directoryItem.SelectedItem = false;
                    }
                    else
                    {
                        // ClearSelectedItem returns the same collection it was given, so this
                        // assignment puts the same instance back.
                        directoryItem.Items = ClearSelectedItem(directoryItem.Items);
                    }
                }
                else if (item is FileItem fileItem)
                {
                    if (item.SelectedItem)
                    {
                        fileItem.SelectedItem = false;
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Filters the by modules.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="modules">The modules.</param>
        public static ObservableCollection<Item> FilterByModules(ObservableCollection<Item> items, ObservableCollection<SelectableObjComboBox> modules)
        {
            // Builds a new tree that holds only the files whose path names a selected module.
            // Directories are shallow-cloned and given their filtered children, and directories
            // with no remaining files are left out.
            var result = new ObservableCollection<Item>();
            foreach (var item in items)
            {
                // Splits on backslashes and drops empty entries, so leading or doubled separators
                // add no blank segments. For example, "C:\Content\Module\Maps\a.xml" becomes
                // ["C:", "Content", "Module", "Maps", "a.xml"].
                string[] pathParts = item.Path.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                if (item is DirectoryItem directoryItem)
                {
                    if (directoryItem.Items.Count > 0)
                    {
                        var deepItems = FilterByModules(directoryItem.Items, modules);
                        if(deepItems != null && deepItems.Count > 0)
                        {
                            var newParentDirectory = directoryItem.ShallowClone();
                            newParentDirectory.Items = deepItems;
                            result.Add(newParentDirectory);
                        }
                    }
                }
                else if (item is FileItem fileItem)
                {
                    // Array.IndexOf compares case-sensitively and finds the first "Module"
                    // segment. In the example above it returns 2, so "Maps" is the module name.
                    int moduleFolderIndex = Array.IndexOf(pathParts, ContentModuleName);
                    // A path whose last segment is "Module" has no following segment, so the file
                    // is left out.
                    if (moduleFolderIndex >= 0 && moduleFolderIndex + 1 < pathParts.Length)
                    {
                        if(modules.Any(x => x.IsSelected && x.Name == pathParts[moduleFolderIndex + 1]))
                        {
                            // The file is cloned, so the filtered tree does not share file objects
                            // with the source tree.
                            result.Add(item.Clone());
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Copies the selection, expansion, cut and SelectedItem flags from currentItems onto
        /// newItems level by level, changing newItems in place and returning it. When currentItems
        /// is null, newItems comes back unchanged, and current items with no counterpart are
        /// skipped.
        /// </summary>
        public static ObservableCollection<Item> StateTransfer(ObservableCollection<Item> currentItems, ObservableCollection<Item> newItems)
        {
            if (currentItems != null)
            {
                foreach (var item in currentItems)
                {
                    var currentDirectoryItem = item as DirectoryItem;

                    if (currentDirectoryItem != null)
                    {
                        // Takes the first new item at this level that has the same Name. If that
                        // item is not a DirectoryItem, the as-cast gives null and this folder is
                        // skipped.
                        var newDirectoryItem = newItems.Where(x => x.Name == currentDirectoryItem.Name).Select(x => x as DirectoryItem).FirstOrDefault();
                        if (newDirectoryItem == null)
                        {
                            continue;
                        }
                        newDirectoryItem.IsSelected = currentDirectoryItem.IsSelected;
                        // A folder stays expanded if the new tree already expanded it. The old
                        // expanded state is restored only when the new folder has children, so an
                        // empty folder is not reopened.
                        newDirectoryItem.IsExpanded = newDirectoryItem.IsExpanded || (newDirectoryItem.Items.Count > 0 && currentDirectoryItem.IsExpanded);
                        newDirectoryItem.IsCutItem = currentDirectoryItem.IsCutItem;
                        newDirectoryItem.SelectedItem = currentDirectoryItem.SelectedItem;

                        newDirectoryItem.Items = StateTransfer(currentDirectoryItem.Items, newDirectoryItem.Items);
                        continue;
                    }

                    var currentExpandedFileItem = item as ExpandedFileItem;

                    if (currentExpandedFileItem != null)
                    {
                        var newExpandedFileItem = newItems.Where(x => x.Name == currentExpandedFileItem.Name).Select(x => x as ExpandedFileItem).FirstOrDefault();
                        if (newExpandedFileItem == null)
                        {
                            continue;
                        }
                        newExpandedFileItem.IsSelected = currentExpandedFileItem.IsSelected;
                        // Expanded files take back the old expanded state whether or not they have
                        // children.
                        newExpandedFileItem.IsExpanded = newExpandedFileItem.IsExpanded || currentExpandedFileItem.IsExpanded;
                        newExpandedFileItem.IsCutItem = currentExpandedFileItem.IsCutItem;
                        newExpandedFileItem.SelectedItem = currentExpandedFileItem.SelectedItem;

                        newExpandedFileItem.Items = StateTransfer(currentExpandedFileItem.Items, newExpandedFileItem.Items);
                        continue;
                    }

                    // Items that are neither directories nor expanded files are matched by full
                    // Path rather than by Name.
                    var newItem = newItems.Where(x => x.Path == item.Path).FirstOrDefault();
                    if (newItem == null)
                    {
                        continue;
                    }

                    newItem.IsSelected = item.IsSelected;
                    newItem.IsExpanded = item.IsExpanded;
                    newItem.IsCutItem = item.IsCutItem;
                    newItem.SelectedItem = item.SelectedItem;
                }
            }

            return newItems;
        }

        /// <summary>
        /// Searches the specified items.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="searchString">The search string.</param>
        public static ObservableCollection<Item> Search(ObservableCollection<Item> items, string searchString)
        {
            // Regex.Escape turns ? and * into \? and \*, which are then rewritten to . and .* in a
            // pattern anchored to the whole name. For example, "*.xml" becomes "^.*\.xml$", which
            // matches "a.xml" but not "a.xml.bak". Without wildcards, the text only has to appear
            // somewhere in the name: "map" becomes "^.*map.*$".
            string WildCardToRegular(string value)
            {
                var escaped = Regex.Escape(value);
                if (escaped.Contains(@"\?") || escaped.Contains(@"\*"))
                {
                    return "^" + escaped.Replace(@"\?", ".").Replace(@"\*", ".*") + "$";
                }
                else
                {
                    return "^.*" + escaped + ".*$";
                }
            }

            // Directories are shallow-cloned with their matching children, and directories with no
            // matches are dropped. Matching files are added as the same instances, unlike
            // FilterByModules, which clones them.
            var result = new ObservableCollection<Item>();
            foreach (var item in items)
            {
                if (item is DirectoryItem directoryItem)
                {
                    var parents = Search(directoryItem.Items, searchString);
                    if (parents != null && parents.Count > 0)
                    {
                        var newDirectoryItem = directoryItem.ShallowClone();
                        newDirectoryItem.Items = parents;

                        result.Add(newDirectoryItem);

                        continue;
                    }

                    continue;
                }

                if (item is FileItem fileItem)
                {
                    // The pattern is rebuilt for each file and matched without regard to case. An
                    // empty searchString gives "^.*.*$", which matches every name.
                    if (Regex.IsMatch(fileItem.Name, WildCardToRegular(searchString), RegexOptions.IgnoreCase))
                    {
                        result.Add(fileItem);
                    }
                }
            }

            return result;
        }

        public static TreeViewItem GetSelectedTreeViewItem(TreeView tv)
        {
            TreeViewItem GetSelectedTVI(DependencyObject tvi)
            {
                // Child TreeViewItems are gathered through CustomVisualTreeHelper.FindAllChildren
                // and searched depth-first, so the first selected container found is returned.
                var children = CustomVisualTreeHelper.FindAllChildren<TreeViewItem>(tvi);

                if (children != null)
                {
                    foreach (TreeViewItem childItem in children)
                    {
                        if (childItem.IsSelected)
                        {
                            return childItem;
                        }

                        var item = GetSelectedTVI(childItem);

                        if (item != null)
                        {
                            return item;
                        }
                    }
                }

                return null;
            }

            // UpdateLayout runs first so that containers exist for the current items.
            // ContainerFromItem returns null for an item with no generated container, and such
            // items are skipped.
            tv.UpdateLayout();

            foreach (var item in tv.Items)
            {
                var treeViewItem = tv.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;

                if (treeViewItem != null)
                {
                    if (treeViewItem.IsSelected)
                    {
                        return treeViewItem;
                    }

                    var resultChildren = GetSelectedTVI(treeViewItem);

                    if (resultChildren != null)
                    {
                        return resultChildren;
                    }
                }
            }
            return null;
        }

        public static void OpenFileInDirectory (DirectoryItem directory, string path)
        {
            // The directory is expanded even when path is not found among its children.
            directory.IsExpanded = true;
            bool done = false;
            // Only the direct children are checked, along with one level inside each virtual
            // directory, and the loop stops after the first child where the path is found.
            foreach (var item in directory.Items)
            {
                if (item is VirtualDirectoryItem virtualDirectoryItem)
                {
                    if (virtualDirectoryItem.Items.Any(x => x.Path == path))
                    {
                        virtualDirectoryItem.IsExpanded = true;
                        done = true;
                    }

                    var expandedFileItems = virtualDirectoryItem.Items.Where(x => x is ExpandedFileItem).Select(x => x as ExpandedFileItem);
                    if (expandedFileItems != null)
                    {
                        foreach (var expandedFileItem in expandedFileItems)
                        {
                            // Within a virtual directory, every expanded file holding the path is
                            // expanded before the loop stops, and the virtual directory is opened
                            // too so the file shows.
                            if (expandedFileItem.Items.Any(x => x.Path == path))
                            {
                                expandedFileItem.IsExpanded = true;
                                virtualDirectoryItem.IsExpanded = true;
                                done = true;
                            }
                        }
                    }
                }
                else if (item is FileItem fileItem)
                {
                    if (fileItem.Path == path)
                    {
                        // A direct file match needs no expanding; it only ends the loop.
                        done = true;
                    }
                }

                if (done)
                {
                    return;
                }
            }
        }
    }
}
