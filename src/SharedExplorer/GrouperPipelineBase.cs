/*
 * Runs registered chains of groupers over a set of items and merges their results under one
 * top-level group. Each Register call adds one chain, stored as a queue. Operate runs every chain
 * on the same full input, so an item can end up under several chains and collect several parents.
 * Within a chain, OperateInternal groups by the first grouper and recurses into each group with
 * the remaining groupers. Items still left after the last grouper become the items of the
 * innermost group.
 */
using System.Collections.Generic;
using System.Linq;

namespace SharedExplorer
{
	public abstract class GrouperPipelineBase<TItem, TGrouped>
		where TItem : class, IGroupItem
		where TGrouped : class, IGroupResult<TItem>, new()
		
	{
		/// <summary>
		/// Wenn das eingestellt ist, werden nicht gruppierbare Items nicht an die folgenden Grouper weitergereicht,
		/// sondern ungruppiert übernommen.
		/// </summary>
		public bool IgnoreNonGroupableItems { get; set; }
		private List<Queue<IFileGrouper<TItem, TGrouped>>> m_operations = new List<Queue<IFileGrouper<TItem, TGrouped>>>();

		public void Register(IFileGrouper<TItem, TGrouped> operation)
		{
			Register(new IFileGrouper<TItem, TGrouped>[] { operation });
		}

		public void Register(List<IFileGrouper<TItem, TGrouped>> operations)
		{
			Register(operations.ToArray());
		}

		public void Register(params IFileGrouper<TItem, TGrouped>[] operations)
		{
			if (operations == null || !operations.Any())
			{
				return;
			}

			// Null or empty registrations are dropped, so every stored chain has at least one
			// grouper; Operate relies on this when it calls Last().
			m_operations.Add(new Queue<IFileGrouper<TItem, TGrouped>>(operations));
		}

		public void Clear()
		{
			m_operations.Clear();
		}

		public TGrouped Operate(IEnumerable<TItem> input)
		{
			List<TItem> items = new List<TItem>();
			List<IGroupResult> groups = new List<IGroupResult>();

			foreach (Queue<IFileGrouper<TItem, TGrouped>> operation in m_operations)
			{
				(List<TItem> opItems, List<TGrouped> opGroups) = OperateInternal(operation, input);

				// Items that no grouper in a chain classified are filtered with that chain's final
				// grouper before they go into the top group.
				items.AddRange(opItems.Where(operation.Last().FilterItems));
				groups.AddRange(opGroups);
			}

			TGrouped topGroup = new TGrouped();
			topGroup.Key = "Top";
			topGroup.Items = items;
			topGroup.SubGroups = groups;

			return topGroup;
		}

		private record OperationResult(List<TItem> Items, List<TGrouped> Groups);

		private OperationResult OperateInternal(Queue<IFileGrouper<TItem, TGrouped>> operationQueue, IEnumerable<TItem> input)
		{
			// Copies the queue so that dequeuing here leaves the caller's queue intact. Each
			// sibling group therefore recurses with the same remaining groupers, and the
			// registered chain stays reusable for later Operate calls.
			operationQueue = new Queue<IFileGrouper<TItem, TGrouped>>(operationQueue);
			// Base case: when no groupers are left, all input items are returned ungrouped.
			if (operationQueue.Count == 0)
			{
				// Operation ist leer? Dann alles zurückgeben
				return new OperationResult(new List<TItem>(input), new List<TGrouped>());
			}

			IFileGrouper<TItem, TGrouped> operation = operationQueue.Dequeue();

			OperationResult returnResult = new OperationResult(new List<TItem>(), new List<TGrouped>());

			// A null key collects every item this grouper could not classify.
			IEnumerable<IGrouping<object, TItem>> groups = input.GroupBy(operation.GroupFunc);
			foreach (IGrouping<object, TItem> group in groups)
			{
				// Recursion runs before the null-key check, so the remaining groupers also process
				// the non-groupable items.
				OperationResult operationResult = OperateInternal(operationQueue, group);
				if (group.Key == null)
				{
					// Falls die Gruppierung ein Item nicht einholt, es entweder ungruppiert übernehmen, oder abhängig von DiscardNonGroupableItems die Items rausgeben.
					if (IgnoreNonGroupableItems)
					{
						// With IgnoreNonGroupableItems set, the raw items are kept at this level
						// and the recursive result is thrown away.
						returnResult.Items.AddRange(group);
						continue;
					}
					else if (!operation.DiscardNonGroupableItems)
					{
						// Otherwise, subgroups found by later groupers are lifted to this level,
						// and leftover items are kept unless the grouper discards them.
						returnResult.Items.AddRange(operationResult.Items);
					}

					returnResult.Groups.AddRange(operationResult.Groups);
					continue;
				}

				TGrouped returnGroup = operation.CreateGroup();
				returnGroup.Key = group.Key;

				// Only the stored Items list is filtered; Parents and AddGroupData still receive
				// all items from the recursion.
				returnGroup.Items = operationResult.Items.Where(operation.FilterItems).ToList();
				returnGroup.SubGroups = operationResult.Groups.Select(x => (IGroupResult)x).ToList();

				operationResult.Items.ForEach(x => { x.Parents.Add(returnGroup); });
				operationResult.Groups.ForEach(x => { x.Parent = returnGroup; });

				operation.AddGroupData(returnGroup, operationResult.Items, operationResult.Groups);

				returnResult.Groups.Add(returnGroup);
			}

			return returnResult;
		}
	}
}
