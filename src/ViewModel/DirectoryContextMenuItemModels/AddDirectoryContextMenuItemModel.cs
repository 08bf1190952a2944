/*
 * Context menu entry for adding a directory; its constructor sets only the visible label and a WPF
 * pack URI icon.
 */
using ContentExplorer.Content.Model;

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class AddDirectoryContextMenuItemModel : ContextMenuItemBase
{
    public AddDirectoryContextMenuItemModel()
    {
        DisplayName = "Add Directory";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
