/*
 * File context menu entry labelled "Show in File Explorer"; its constructor sets only that label
 * and the grey open icon, with no CommandCollection.
 */
using ContentExplorer.Content.Model;

namespace ContentExplorer.ViewModel.FileContextMenuItemModels;

public class OpenContainingFolderContextMenuItemModel : ContextMenuItemBase
{
    public OpenContainingFolderContextMenuItemModel()
    {
        DisplayName = "Show in File Explorer";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Open_grey_16x.png";
    }
}
