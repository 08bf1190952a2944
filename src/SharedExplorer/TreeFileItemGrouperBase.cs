/*
 * Provides the shared behaviour of tree file groupers. It creates a new directory node for each
 * group, records the distinct directories of that group's items on the node, and keeps only items
 * whose file still exists.
 */
using ContentExplorer;
using System.Collections.Generic;
using System.Linq;

namespace SharedExplorer
{
	public abstract class TreeFileItemGrouperBase : IFileGrouper<TreeFileItemViewModel, TreeDirectoryItemViewModel<TreeFileItemViewModel>>
	{
		public bool DiscardNonGroupableItems { get; set; }

		public abstract object GroupFunc(TreeFileItemViewModel item);

		public virtual TreeDirectoryItemViewModel<TreeFileItemViewModel> CreateGroup()
		{
			return new TreeDirectoryItemViewModel<TreeFileItemViewModel>();
		}

		public virtual void AddGroupData(TreeDirectoryItemViewModel<TreeFileItemViewModel> group, IEnumerable<TreeFileItemViewModel> groupItems, IEnumerable<TreeDirectoryItemViewModel<TreeFileItemViewModel>> subGroups)
		{
			// Removes duplicate paths because several items in a group can share one directory.
			// For example, two files in the same folder add a single ContentDirectoryInfo.
			List<string> directoryPaths = groupItems.Select(x => x.DirectoryPath).ToList();

			// Eindeutige Ordner verwenden, da es zu Duplikaten kommen kann.
			directoryPaths = directoryPaths.Distinct().ToList();

			group.ContentDirectories.AddRange(directoryPaths.Select(x => new ContentDirectoryInfo(x)));
		}

		public virtual bool FilterItems(TreeFileItemViewModel item)
		{
			// The pipeline uses this filter to decide which items are stored in a group's item
			// list.
			return item.Info.Exists;
		}
	}
}
