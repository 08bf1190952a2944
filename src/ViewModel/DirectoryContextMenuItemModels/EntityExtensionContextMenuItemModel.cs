/*
 * Directory context menu entry whose constructor sets only the label for creating an
 * EntityExtension .xml file and the shared create icon.
 */
using ContentExplorer.Content.Model;

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class EntityExtensionContextMenuItemModel : ContextMenuItemBase
{
    public EntityExtensionContextMenuItemModel()
    {
        DisplayName = "Create EntityExtension (.xml)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
