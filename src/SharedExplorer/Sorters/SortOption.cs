/*
 * Holds a named pair of comparers and applies them recursively. Starting from the top group, it
 * sorts each group's items and subgroups in place.
 */
using System.Collections.Generic;
using System.Linq;

namespace SharedExplorer.Sorters
{
	public class SortOption<TItem, TGrouped>
		where TItem : class
		where TGrouped : IGroupResult<TItem>
	{
		public string Name { get; }

		public Comparer<TItem> ItemComparer { get; set; }
		public Comparer<IGroupResult> GroupComparer { get; set; }

		public SortOption(string name, Comparer<TItem> itemComparer, Comparer<IGroupResult> groupComparer)
		{
			Name = name;
			ItemComparer = itemComparer;
			GroupComparer = groupComparer;
		}

		public void SortItems(TGrouped topGroup)
		{
			// A null top group is a no-op.
			if (topGroup == null)
			{
				return;
			}

			SortItemsInternal(new List<TGrouped>() { topGroup });
		}

		private void SortItemsInternal(List<TGrouped> groups)
		{
			foreach (TGrouped subGroup in groups)
			{
				subGroup.Items.Sort(ItemComparer);
				subGroup.SubGroups.Sort(GroupComparer);

				// Only subgroups that are of type TGrouped are descended into; other subgroups are
				// sorted at this level but their contents are left unchanged.
				SortItemsInternal(subGroup.SubGroups.OfType<TGrouped>().ToList());
			}
		}
	}
}
