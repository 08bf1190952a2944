using System.Collections.Generic;

namespace SharedExplorer
{
	/// <summary>
	/// An item that the grouping pipeline puts into groups.
	/// </summary>
	public interface IGroupItem
	{
		List<IGroupResult> Parents { get; }
	}

	/// <summary>
	/// A group made by the grouping pipeline.
	/// </summary>
	public interface IGroupResult
	{
		object Key { get; set; }
		IGroupResult Parent { get; set; }

		/// <summary>
		/// Sub groups first, then items.
		/// </summary>
		IEnumerable<object> AllItems { get; }
	}

	public interface IGroupResult<TItem> : IGroupResult
	{
		List<TItem> Items { get; set; }
		List<IGroupResult> SubGroups { get; set; }
	}

	public interface IFileGrouper<TItem, TGrouped>
	{
		/// <summary>
		/// Items without a group are left out instead of being handed on ungrouped.
		/// </summary>
		bool DiscardNonGroupableItems { get; }

		/// <summary>
		/// The key of the item's group, or null when the item has none.
		/// </summary>
		object GroupFunc(TItem item);
		TGrouped CreateGroup();
		void AddGroupData(TGrouped group, IEnumerable<TItem> groupItems, IEnumerable<TGrouped> subGroups);

		/// <summary>
		/// Whether the item is listed in its group.
		/// </summary>
		bool FilterItems(TItem item);
	}
}
