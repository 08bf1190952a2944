/*
 * Directory context menu entry whose constructor sets only the label for creating an
 * ApplicationService .cs file and the shared create icon.
 */
using ContentExplorer.Content.Model;

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class ApplicationServiceContextMenuItemModel : ContextMenuItemBase
{
    public ApplicationServiceContextMenuItemModel()
    {
        DisplayName = "Create ApplicationService (.cs)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
