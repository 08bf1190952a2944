using System.Collections.ObjectModel;

namespace ContentExplorer.Content.Model
{
	public enum ContextMenuItemType
	{
		Command,
		Separator,
		Caption,
	}

	public interface IContextMenuItem
	{
		OwnedCommandCollection CommandCollection { get; }
		string DisplayName { get; }
		string IconPath { get; }
		string InputGestureText { get; }
		ContextMenuItemType ItemType { get; }
	}

	public interface IItemWithItemContainer
	{
		ObservableCollection<Item> Items { get; set; }
	}
}
