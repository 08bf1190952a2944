/*
 * Directory context menu entry whose constructor sets only the label for creating a DB Object .cs
 * file and the create icon.
 */
using ContentExplorer.Content.Model;

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class DBObjectContextMenuItemModel : ContextMenuItemBase
{
    public DBObjectContextMenuItemModel()
    {
        DisplayName = "Create DB Object (.cs)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
