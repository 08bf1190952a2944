/*
 * Directory context menu entry whose constructor sets only the label for creating a Domain Object
 * .cs file and the create icon.
 */
using ContentExplorer.Content.Model;

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class DomainObjectContextMenuItemModel : ContextMenuItemBase
{
    public DomainObjectContextMenuItemModel()
    {
        DisplayName = "Create Domain Object (.cs)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
