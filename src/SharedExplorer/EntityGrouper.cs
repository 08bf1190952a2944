/*
 * Groups files by entity name: the lowercased file name up to a known entity-file suffix, with the
 * item's main module name removed from its start when it matches.
 */
using ContentExplorer;
using System;
using System.Linq;

namespace SharedExplorer
{
	public class EntityGrouper : TreeFileItemGrouperBase
	{
		public override object GroupFunc(TreeFileItemViewModel item)
		{
			string[] entityFileSuffixes = new string[] { "entity.xml", "entityextension.xml", "cardview.xml", "registerview.xml", "formattedtexts.xml", "filters.cs", "validators.cs", "calculatedproperties.cs" };
			string[] nameParts = item.Info.Name.ToLower().Split(entityFileSuffixes, StringSplitOptions.None);
			// Two parts means exactly one suffix was found. For example, "ordercardview.xml"
			// splits into ["order", ""]. Names without any suffix give one part and return null.
			if (nameParts.Length == 2)
			{
				string entityName = nameParts[0];
				if (item.ModuleInfo?.MainModule != null && entityName.StartsWith(item.ModuleInfo.MainModule))
				{
					entityName = entityName.Substring(item.ModuleInfo.MainModule.Length);
				}

				return entityName;
			}

			return null;
		}
	}
}
