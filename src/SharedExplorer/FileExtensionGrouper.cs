/*
 * Groups tree file items by their file extension.
 */
using ContentExplorer;

namespace SharedExplorer
{
	public class FileExtensionGrouper : TreeFileItemGrouperBase
	{
		public override object GroupFunc(TreeFileItemViewModel item)
		{
			return item.FileExtension;
		}
	}
}
