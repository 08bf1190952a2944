/*
 * Holds a named, ordered set of key selectors for items and for groups; it performs no sorting
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SharedExplorer.Sorters
{
	public class Sorter<TItem, TGrouped>
	{
		public string Name { get; }

		public List<Func<TItem, IComparable>> ItemOrderSelector { get; set; }
		public List<Func<TGrouped, IComparable>> GroupOrderSelector { get; set; }

		public Sorter(string name)
		{
			Name = name;
			// Starts with empty lists, so callers can enumerate the selectors without checking for
			// null.
			ItemOrderSelector = new List<Func<TItem, IComparable>>();
			GroupOrderSelector = new List<Func<TGrouped, IComparable>>();
		}

		public void SetItemOrderSelectors(params Func<TItem, IComparable>[] itemOrderSelector)
		{
			// Replaces the existing selectors rather than appending, and keeps them in the order
			// given.
			ItemOrderSelector = itemOrderSelector.ToList();
		}

		public void SetGroupOrderSelectors(params Func<TGrouped, IComparable>[] groupOrderSelector)
		{
			GroupOrderSelector = groupOrderSelector.ToList();
		}
	}
}
