/*
 * Two context menu entries that set no label or icon, only an ItemType, which marks each as either
 * a separator or a caption.
 */
#region

using ContentExplorer.Content.Model;

#endregion

namespace ContentExplorer.ViewModel;

public class SeparatorContextMenuItemModel : ContextMenuItemBase
{
    public SeparatorContextMenuItemModel()
    {
        ItemType = ContextMenuItemType.Separator;
    }
}

public class CaptionContextMenuItemModel : ContextMenuItemBase
{
    public CaptionContextMenuItemModel()
    {
        ItemType = ContextMenuItemType.Caption;
    }
}
