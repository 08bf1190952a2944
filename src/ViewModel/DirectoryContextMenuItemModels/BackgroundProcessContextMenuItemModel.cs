/*
 * Directory context menu entry whose constructor sets only the label for creating a
 * BackgroundProcess .cs file and the shared create icon.
 */
using ContentExplorer.Content.Model;

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class BackgroundProcessContextMenuItemModel : ContextMenuItemBase
{
    public BackgroundProcessContextMenuItemModel()
    {
        DisplayName = "Create BackgroundProcess (.cs)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
