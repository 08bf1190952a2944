using System;
using System.Collections.Generic;
using System.Linq;

namespace SharedExplorer.FileFilter
{
	public interface IItemFilter<T>
	{
		bool Passes(T item);
	}

	/// <summary>
	/// Keeps the items that every registered filter passes.
	/// </summary>
	public class FilterPipeline<T>
	{
		private readonly List<IItemFilter<T>> m_filters = new List<IItemFilter<T>>();

		public void Register(params IItemFilter<T>[] filters)
		{
			m_filters.AddRange(filters);
		}

		public List<T> Operate(IEnumerable<T> items)
		{
			return items.Where(item => m_filters.All(filter => filter.Passes(item))).ToList();
		}
	}

	/// <summary>
	/// Passes the items whose name contains the search text, ignoring case; an empty text passes all.
	/// </summary>
	public class TreeFileItemNameFilter : IItemFilter<TreeFileItemViewModel>
	{
		private readonly string m_searchText;

		public TreeFileItemNameFilter(string searchText)
		{
			m_searchText = searchText;
		}

		public bool Passes(TreeFileItemViewModel item)
		{
			return string.IsNullOrEmpty(m_searchText) || item.DisplayName.IndexOf(m_searchText, StringComparison.OrdinalIgnoreCase) >= 0;
		}
	}

	/// <summary>
	/// Passes the items of the given main modules; no module passes all.
	/// </summary>
	public class TreeFileItemModuleFilter : IItemFilter<TreeFileItemViewModel>
	{
		private readonly string[] m_modules;

		public TreeFileItemModuleFilter(string[] modules)
		{
			m_modules = modules;
		}

		public bool Passes(TreeFileItemViewModel item)
		{
			return m_modules.Length == 0 || m_modules.Contains(item.ModuleInfo?.MainModule);
		}
	}
}
