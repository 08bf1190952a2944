/*
 * Directory context menu entry whose constructor sets only the label for creating a Repository .cs
 * file and the create icon.
 */
using ContentExplorer.Content.Model;

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class RepositoryContextMenuItemModel : ContextMenuItemBase
{
    public RepositoryContextMenuItemModel()
    {
        DisplayName = "Create Repository (.cs)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
