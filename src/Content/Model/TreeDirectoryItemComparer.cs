using System.Collections.Generic;
using System.Linq;
using SharedExplorer;

namespace ContentExplorer.Content.Model
{
    /// <summary>
    /// Base class for a comparer for directory items, for sorting directories in tree views and such
    /// </summary>
    /// <typeparam name="TDir">Some directory type</typeparam>
    public abstract class TreeDirectoryComparerBase<TDir> : Comparer<SharedExplorer.IGroupResult> where TDir : SharedExplorer.IGroupResult
    {
        public abstract int Compare(TDir x, TDir y);

        public override int Compare(SharedExplorer.IGroupResult x, SharedExplorer.IGroupResult y)
        {
            return Compare((TDir)x, (TDir)y);
        }
    }

    /// <summary>
    /// Comparer for TreeDirectoryItemViewModel by name
    /// </summary>
    public class TreeDirectoryItemNameComparer : TreeDirectoryComparerBase<SharedExplorer.TreeDirectoryItemViewModel>
    {
        public override int Compare(SharedExplorer.TreeDirectoryItemViewModel x, SharedExplorer.TreeDirectoryItemViewModel y)
        {
            // Get display name
            string xName = x.ExplicitGroupIdentifier ?? x.DisplayName;
            string yName = y.ExplicitGroupIdentifier ?? y.DisplayName;
            return xName.CompareTo(yName);
        }
    }

    /// <summary>
    /// Comparer for TreeDirectoryItemViewModel by module first and then by name
    /// </summary>
    public class TreeDirectoryItemModuleThenNameComparer : TreeDirectoryComparerBase<SharedExplorer.TreeDirectoryItemViewModel>
    {
        public override int Compare(SharedExplorer.TreeDirectoryItemViewModel x, SharedExplorer.TreeDirectoryItemViewModel y)
        {
            // Check if the directories all belong to the same main module
            bool hasOnlySameMainModule_x = x.ContentDirectories.IsAllItemsSame(dir => dir.Module?.MainModule);
            bool hasOnlySameMainModule_y = y.ContentDirectories.IsAllItemsSame(dir => dir.Module?.MainModule);

            // Directories spanning several modules are grouped before those of a single module.
            if (hasOnlySameMainModule_x != hasOnlySameMainModule_y)
            {
                return hasOnlySameMainModule_x.CompareTo(hasOnlySameMainModule_y);
            }

            if (hasOnlySameMainModule_x && hasOnlySameMainModule_y)
            {
                // Sort by moduleName
                int result = x.ContentDirectories.First().Module?.MainModule.CompareTo(y.ContentDirectories.First().Module?.MainModule) ?? 0;
                if (result != 0)
                {
                    return result;
                }
            }

            // Sort by display name
            return x.DisplayName.CompareTo(y.DisplayName);
        }
    }
}
