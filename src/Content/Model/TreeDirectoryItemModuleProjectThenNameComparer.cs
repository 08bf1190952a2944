/*
 * Sorts tree directory view models by module project, then by display name.
 */
using System;
using System.Linq;

namespace ContentExplorer.Content.Model
{
	public class TreeDirectoryItemModuleProjectThenNameComparer : TreeDirectoryComparerBase<SharedExplorer.TreeDirectoryItemViewModel>
	{
		public override int Compare(SharedExplorer.TreeDirectoryItemViewModel x, SharedExplorer.TreeDirectoryItemViewModel y)
		{
			bool areModulesTheSame_x = x.ContentDirectories.IsAllItemsSame(dir => dir.Module?.ModuleProject);
			bool areModulesTheSame_y = y.ContentDirectories.IsAllItemsSame(dir => dir.Module?.ModuleProject);

			// bool.CompareTo puts false before true, so a node whose directories span several
			// module projects sorts ahead of one tied to a single project.
			if (areModulesTheSame_x != areModulesTheSame_y)
			{
				return areModulesTheSame_x.CompareTo(areModulesTheSame_y);
			}

			if (areModulesTheSame_x && areModulesTheSame_y)
			{
				int result = x.ContentDirectories.First().Module?.ModuleProject.CompareTo(y.ContentDirectories.First().Module?.ModuleProject) ?? 0;
				if (result != 0)
				{
					return result;
				}
			}
			// Reached when the module projects compare equal, when the first node has no module or
			// when both nodes span several projects.
			return x.DisplayName.CompareTo(y.DisplayName);
		}
	}
}
