/*
 * Directory context menu entry whose constructor sets only the label for creating a CardView .xml
 * file and the shared create icon.
 */
#region

using ContentExplorer.Content.Model;

#endregion

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class CardViewContextMenuItemModel : ContextMenuItemBase
{
    public CardViewContextMenuItemModel()
    {
        DisplayName = "Create CardView  (.xml)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
