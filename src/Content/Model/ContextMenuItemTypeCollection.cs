/*
 * Registers one command per context menu item type, along with its group index and execution
 * limit. Adding the same type again replaces the earlier entry.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace ContentExplorer.Content.Model
{
	public class ContextMenuItemTypeCollection
	{
		/// <summary>
		/// Returns a new copy of the map on every read, so callers that change it leave the
		/// registrations untouched.
		/// </summary>
		public Dictionary<Type, CommandData> ContextMenuItemCommands
		{
			get
			{
				return m_dict.ToDictionary(x => x.Key, x => x.Value);
			}
		}

		private Dictionary<Type, CommandData> m_dict = new Dictionary<Type, CommandData>();

		public class CommandData
		{
			public OwnedCommand Command { get; }
			public int ContextMenuGroupIndex { get; }
			public int MaxSimultaneousExecutions { get; }

			public CommandData(OwnedCommand command, int contextMenuGroupIndex, int maxSimultaneousExecutions)
			{
				Command = command;
				ContextMenuGroupIndex = contextMenuGroupIndex;
				MaxSimultaneousExecutions = maxSimultaneousExecutions;
			}
		}


		/// <summary>
		/// maxSimultaneousExecutions defaults to int.MaxValue and is only stored here, not
		/// enforced.
		/// </summary>
		public void Add<TContextMenu>(OwnedCommand command,
			int contextMenuGroupIndex, int maxSimultaneousExecutions = int.MaxValue) where TContextMenu : IContextMenuItem
		{
			Type type = typeof(TContextMenu);
			if (m_dict.ContainsKey(type))
			{
				m_dict[type] = new CommandData(command, contextMenuGroupIndex, maxSimultaneousExecutions);
				return;
			}

			m_dict.Add(type, new CommandData(command, contextMenuGroupIndex, maxSimultaneousExecutions));
		}
	}
}
