/*
 * Directory context menu entry whose label offers a DialogView .xml file, despite the class name,
 * with the shared create icon and nothing else.
 */
#region

using ContentExplorer.Content.Model;

#endregion

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class ViewContextMenuItemModel : ContextMenuItemBase
{
    public ViewContextMenuItemModel()
    {
        DisplayName = "Create DialogView (.xml)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
