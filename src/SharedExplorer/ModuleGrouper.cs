/*
 * Groups tree file items by their main module, with a null key when module info is absent.
 */
using ContentExplorer;

namespace SharedExplorer
{
	public class ModuleGrouper : TreeFileItemGrouperBase
	{
		public override object GroupFunc(TreeFileItemViewModel item)
		{
			return item.ModuleInfo?.MainModule;
		}
	}
}
