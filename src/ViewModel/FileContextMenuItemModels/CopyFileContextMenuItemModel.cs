/*
 * Copy entry for files: sets label, copy icon and "Ctrl+C" gesture text, and gives each instance a
 * new AddFilesToClipboardCommandCollection as CommandCollection.
 */
using ContentExplorer.Content.Model;
using SharedExplorer.Commands;

namespace ContentExplorer.ViewModel.FileContextMenuItemModels;

public class CopyFileContextMenuItemModel : ContextMenuItemBase
{
    public CopyFileContextMenuItemModel()
    {
        DisplayName = "Copy";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Copy_16x.png";
        InputGestureText = "Ctrl+C";
        
        CommandCollection = new AddFilesToClipboardCommandCollection();
    }
}
