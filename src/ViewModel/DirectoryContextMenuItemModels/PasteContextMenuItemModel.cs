/*
 * Paste entry that sets its label, icon and "Ctrl+V" gesture text and attaches a new
 * PasteFileCommandCollection; the file-level paste entry inherits all of this.
 */
#region

using ContentExplorer.Content.Model;
using SharedExplorer.Commands;

#endregion

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class PasteContextMenuItemModel : ContextMenuItemBase
{
    public PasteContextMenuItemModel()
    {
        DisplayName = "Paste";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Paste_16x.png";
        InputGestureText = "Ctrl+V";
        
        CommandCollection = new PasteFileCommandCollection();
    }
}
