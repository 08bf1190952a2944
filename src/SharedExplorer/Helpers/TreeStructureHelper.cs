/*
 * Collects every group nested below a top group by walking each group's AllItems for entries of
 * the group type. The top group itself is not part of the result.
 */
using System.Collections.Generic;
using System.Linq;

namespace SharedExplorer.Helpers
{
	public static class TreeStructureHelper
	{
		/// <summary>
		/// Holt alle Knoten die im top Knoten vorhanden sind.
		/// </summary>
		public static List<TGroup> GetAllGroups<TGroup>(TGroup topGroup)
			where TGroup : IGroupResult

		{
			if (topGroup == null)
			{
				return new List<TGroup>();
			}

			return GetAllGroupsInternal<TGroup>(new List<TGroup>() { topGroup });
		}

		private static List<TGroup> GetAllGroupsInternal<TGroup>(List<TGroup> groups)
			where TGroup : IGroupResult
		{
			List<TGroup> returnResult = new List<TGroup>();
			
			foreach (TGroup subGroup in groups)
			{
				// Adds one level of direct child groups, then recurses into those children, so
				// each child appears before its own descendants.
				List<TGroup> subResult = subGroup.AllItems.OfType<TGroup>().ToList();
				returnResult.AddRange(subResult);
				returnResult.AddRange(GetAllGroupsInternal(subResult));
			}

			return returnResult;
		}
	}
}
