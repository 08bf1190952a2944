using ContentExplorer.Helpers;
using System.Collections.Generic;

namespace SharedExplorer
{
	public abstract class TreeFileItemGrouperPipelineBase : GrouperPipelineBase<TreeFileItemViewModel, TreeDirectoryItemViewModel<TreeFileItemViewModel>>
	{
	}
}

namespace SharedExplorer.FileGrouper
{
	/// <summary>
	/// Groups the files by their folders below Content, so that the tree follows the Content folders.
	/// </summary>
	public class DefaultFileGrouperPipeline : TreeFileItemGrouperPipelineBase
	{
		public DefaultFileGrouperPipeline(TreeItemService treeItemService, IEnumerable<TreeFileItemViewModel> items)
		{
			Register(ContentEntityGrouper.CreateFullContentPathGrouper(treeItemService, items).ToArray());
		}
	}
}
