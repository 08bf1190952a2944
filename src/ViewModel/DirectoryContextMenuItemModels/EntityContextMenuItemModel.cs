/*
 * Directory context menu entry whose constructor sets only the label for creating an Entity .xml
 * file and the create icon.
 */
using ContentExplorer.Content.Model;

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class EntityContextMenuItemModel : ContextMenuItemBase
{
    public EntityContextMenuItemModel()
    {
        DisplayName = "Create Entity (.xml)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
