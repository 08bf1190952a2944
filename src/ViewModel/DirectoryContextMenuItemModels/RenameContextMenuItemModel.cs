/*
 * Rename entry with label, rename icon and "F2" gesture text but no CommandCollection; the file
 * rename entry inherits it unchanged.
 */
using ContentExplorer.Content.Model;

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class RenameContextMenuItemModel : ContextMenuItemBase
{
    public RenameContextMenuItemModel()
    {
        DisplayName = "Rename";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Rename_16x.png";
        InputGestureText = "F2";
    }
}
