/*
 * Directory context menu entry whose constructor sets only the label for creating an OrderOption
 * .cs file and the shared create icon.
 */
#region

using ContentExplorer.Content.Model;

#endregion

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class OrderOptionContextMenuItemModel : ContextMenuItemBase
{
    public OrderOptionContextMenuItemModel()
    {
        DisplayName = "Create OrderOption (.cs)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
