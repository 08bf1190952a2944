/*
 * Groups tree file items by one segment of their content path and turns each resulting group into
 * a folder node with rename, paste, delete and creation commands in its context menu.
 * CreateFullContentPathGrouper builds one grouper per path index, so a pipeline that runs them in
 * order nests folders by path depth. Each grouper keeps the TreeItemService it was given and
 * passes it to every command and dialog factory it attaches.
 */
using ContentExplorer;
using ContentExplorer.Commands;
using ContentExplorer.CreateDialogs;
using ContentExplorer.Helpers;
using ContentExplorer.ViewModel.DirectoryContextMenuItemModels;
using SharedExplorer.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace SharedExplorer
{
	public class ContentEntityGrouper : TreeFileItemGrouperBase
	{
		private readonly TreeItemService m_treeItemService;
		/// <summary>
		/// Zero-based index into ContentPathParts that selects which path segment becomes the group
		/// key.
		/// </summary>
		private readonly int m_contentPathPartIndex;


		public ContentEntityGrouper(TreeItemService treeItemService, int contentPathPartIndex)
		{
			m_treeItemService = treeItemService;
			m_contentPathPartIndex = contentPathPartIndex;
		}

		/// <summary>
		/// Returns the path segment at this grouper's index. For parts ["A","B"], index 1 yields
		/// "B" and index 2 yields null. A null key makes the pipeline treat the item as
		/// non-groupable at this level.
		/// </summary>
		public override object GroupFunc(TreeFileItemViewModel item)
		{
			string[] parts = item.ContentPath.ContentPathParts;
			if (m_contentPathPartIndex >= parts.Length)
			{
				return null;
			}
			return parts[m_contentPathPartIndex];
		}

		public override void AddGroupData(TreeDirectoryItemViewModel<TreeFileItemViewModel> group, IEnumerable<TreeFileItemViewModel> groupItems, IEnumerable<TreeDirectoryItemViewModel<TreeFileItemViewModel>> subGroups)
		{
			// The base call runs first so that ContentDirectories is filled from the items'
			// directories before the tooltip and the commands are set up on the group.
			base.AddGroupData(group, groupItems, subGroups);

			group.RenameDirectoryCommand = new RenameFolderCommand(group, m_treeItemService);
			group.TooltipText = string.Join(System.Environment.NewLine, group.RelativePathsWithRoot);
			// The first integer argument is shared by consecutive calls: 0 for paste, rename and
			// delete, 1 for adding a directory, and 2, 3 and 4 for the creation dialogs. The
			// second argument is 1 for paste and the creation entries and int.MaxValue for rename
			// and delete.
			group.ContextMenuItemCollection.Add<PasteContextMenuItemModel>(new PasteOnFolderCommand(group, m_treeItemService), 0, 1);
			group.ContextMenuItemCollection.Add<RenameContextMenuItemModel>(new RenameFolderStartCommand(group), 0, int.MaxValue);
			group.ContextMenuItemCollection.Add<DeleteDirectoryContextMenuItemModel>(new DeleteFolderCommand(group, m_treeItemService), 0, int.MaxValue);

			group.ContextMenuItemCollection.Add<AddDirectoryContextMenuItemModel>(new AddDirectoryCommand(group, m_treeItemService), 1, 1);
			// Each creation command gets a factory lambda rather than a view model instance. A
			// dialog view model is built whenever the factory is invoked, bound to this group and
			// the shared service.
			group.ContextMenuItemCollection.Add<EntityContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateEntityDialogViewModel(m_treeItemService, group)), 2, 1);
			group.ContextMenuItemCollection.Add<EntityExtensionContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateEntityExtensionDialogViewModel(m_treeItemService, group)), 2, 1);
			group.ContextMenuItemCollection.Add<CalculatedPropertyContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateCalculatedPropertyDialogViewModel(m_treeItemService, group)), 2, 1);
			group.ContextMenuItemCollection.Add<FilterContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateFilterDialogViewModel(m_treeItemService, group)), 2, 1);
			group.ContextMenuItemCollection.Add<OrderOptionContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateOrderOptionDialogViewModel(m_treeItemService, group)), 2, 1);
			group.ContextMenuItemCollection.Add<ValidatorContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateValidatorDialogViewModel(m_treeItemService, group)), 2, 1);
			group.ContextMenuItemCollection.Add<CardViewContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateCardViewDialogViewModel(m_treeItemService, group)), 3, 1);
			group.ContextMenuItemCollection.Add<CardViewExtensionContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateCardViewExtensionDialogViewModel(m_treeItemService, group)), 3, 1);
			group.ContextMenuItemCollection.Add<RegisterViewContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateRegisterViewDialogViewModel(m_treeItemService, group)), 3, 1);
			group.ContextMenuItemCollection.Add<RegisterViewExtensionContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateRegisterViewExtensionDialogViewModel(m_treeItemService, group)), 3, 1);
			group.ContextMenuItemCollection.Add<CardViewModelExtensionContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateCardViewModelExtensionDialogViewModel(m_treeItemService, group)), 3, 1);
			group.ContextMenuItemCollection.Add<ApplicationServiceContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateApplicationServiceDialogViewModel(m_treeItemService, group)), 4, 1);
			group.ContextMenuItemCollection.Add<BackgroundProcessContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateBackgroundProcessDialogViewModel(m_treeItemService, group)), 4, 1);
			group.ContextMenuItemCollection.Add<RequestHandlerContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateRequestDialogViewModel(m_treeItemService, group)), 4, 1);
			group.ContextMenuItemCollection.Add<DomainObjectContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateDomainObjectDialogViewModel(m_treeItemService, group)), 4, 1);
			group.ContextMenuItemCollection.Add<DBObjectContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateDBObjectDialogViewModel(m_treeItemService, group)), 4, 1);
			group.ContextMenuItemCollection.Add<DomainServiceContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateDomainServiceDialogViewModel(m_treeItemService, group)), 4, 1);
			group.ContextMenuItemCollection.Add<RepositoryContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateRepositoryDialogViewModel(m_treeItemService, group)), 4, 1);
			group.ContextMenuItemCollection.Add<TaskManagerContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateTaskManagerDialogViewModel(m_treeItemService, group)), 4, 1);
			group.ContextMenuItemCollection.Add<TestsContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateTestsDialogViewModel(m_treeItemService, group)), 4, 1);
			group.ContextMenuItemCollection.Add<ViewContextMenuItemModel>(new ShowCreateDialogCommand(group, () => new CreateViewDialogViewModel(m_treeItemService, group)), 4, 1);
		}

		/// <summary>
		/// Uses the longest content path among the items as the upper bound for the grouper
		/// indices. If there are no items, maxCount stays 0 and the result is an empty list.
		/// </summary>
		public static List<ContentEntityGrouper> CreateFullContentPathGrouper(TreeItemService treeItemService, IEnumerable<TreeFileItemViewModel> items)
		{
			int maxCount = 0;
			// The Any check is needed because Enumerable.Max throws on an empty sequence of ints.
			if (items.Any())
			{
				maxCount = items.Max(x => x.ContentPath.ContentPathParts.Length);
			}

			return CreateFullContentPathGrouper(treeItemService, maxCount).ToList();
		}

		/// <summary>
		/// Creates one grouper for each index from startIndex up to count minus 1. For example,
		/// count 4 with the default startIndex 1 gives groupers for indices 1, 2 and 3, and index 0
		/// is skipped. If count is not larger than startIndex, the result is an empty array.
		/// </summary>
		public static ContentEntityGrouper[] CreateFullContentPathGrouper(TreeItemService treeItemService, int count, int startIndex = 1)
		{
			List<ContentEntityGrouper> groupers = new List<ContentEntityGrouper>();
			for (int i = startIndex; i < count; i++)
			{
				groupers.Add(new ContentEntityGrouper(treeItemService, i));
			}

			return groupers.ToArray();
		}
	}
}
