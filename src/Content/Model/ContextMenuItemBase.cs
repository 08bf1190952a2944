/*
 * Context menu item model holding display text, icon path, gesture text and item type, with a
 * command collection that starts empty at construction.
 */
namespace ContentExplorer.Content.Model
{
	public class ContextMenuItemBase : IContextMenuItem
	{
		public OwnedCommandCollection CommandCollection { get; protected set; }
		public string DisplayName { get; set; }
		public string IconPath { get; set; }
		public string InputGestureText { get; set; }
		public ContextMenuItemType ItemType { get; set; }

		public ContextMenuItemBase()
		{
			CommandCollection = new OwnedCommandCollection();
		}
	}
}
