/*
 * Groups tree file items by their module project, with a null key when module info is absent.
 */
using ContentExplorer;

namespace SharedExplorer
{
	public class ModuleProjectGrouper : TreeFileItemGrouperBase
	{
		public override object GroupFunc(TreeFileItemViewModel item)
		{
			return item.ModuleInfo?.ModuleProject;
		}
	}
}
