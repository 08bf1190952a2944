/*
 * File context menu entry labelled "Open"; its constructor sets only that label and the grey open
 * icon, with no CommandCollection.
 */
#region

using ContentExplorer.Content.Model;

#endregion

namespace ContentExplorer.ViewModel.FileContextMenuItemModels;

public class OpenFileContextMenuItemModel : ContextMenuItemBase
{
    public OpenFileContextMenuItemModel()
    {
        DisplayName = "Open";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Open_grey_16x.png";
    }
}
