/*
 * Directory context menu entry whose constructor sets only the label for creating a DomainService
 * .cs file and the create icon.
 */
using ContentExplorer.Content.Model;

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class DomainServiceContextMenuItemModel : ContextMenuItemBase
{
    public DomainServiceContextMenuItemModel()
    {
        DisplayName = "Create DomainService (.cs)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
