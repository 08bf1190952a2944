using ContentExplorer;
using System;
using System.Linq;

namespace SharedExplorer
{
	public class EntityGrouper : TreeFileItemGrouperBase
	{
		public override object GroupFunc(TreeFileItemViewModel item)
		{
			string[] splitStrings = new string[] { "entity.xml", "entityextension.xml", "cardview.xml", "registerview.xml", "formattedtexts.xml", "filters.cs", "validators.cs", "calculatedproperties.cs" };
			string[] splits = item.Info.Name.ToLower().Split(splitStrings, StringSplitOptions.None);
			if (splits.Count() == 2)
			{
				string entityName = splits[0];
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
