/*
 * Delete entry for files: sets label, delete icon and "Del" gesture text, and gives each instance
 * its own new DeleteFileCommandCollection as CommandCollection.
 */
using ContentExplorer.Content.Model;
using SharedExplorer.Commands;

namespace ContentExplorer.ViewModel.FileContextMenuItemModels;

public class DeleteFileContextMenuItemModel : ContextMenuItemBase
{
    public DeleteFileContextMenuItemModel()
    {
        DisplayName = "Delete";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/DeleteListItem_16x.png";
        InputGestureText = "Del";
        
        CommandCollection = new DeleteFileCommandCollection();
    }
}
