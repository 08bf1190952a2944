/*
 * Cut entry for files with label, cut icon and "Ctrl+X" gesture text; it gets the same clipboard
 * command collection type as Copy, so only these three values differ.
 */
using ContentExplorer.Content.Model;
using SharedExplorer.Commands;

namespace ContentExplorer.ViewModel.FileContextMenuItemModels;

public class CutFileContextMenuItemModel : ContextMenuItemBase
{
    public CutFileContextMenuItemModel()
    {
        DisplayName = "Cut";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Cut_16x.png";
        InputGestureText = "Ctrl+X";
        CommandCollection = new AddFilesToClipboardCommandCollection();
    }
}
