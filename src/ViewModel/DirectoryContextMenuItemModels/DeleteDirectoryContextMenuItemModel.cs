/*
 * Delete entry for directories: sets its label, delete icon and "Del" gesture text, and gives each
 * instance its own new DeleteDirectoryCommandCollection as CommandCollection.
 */
using ContentExplorer.Content.Model;
using SharedExplorer.Commands;

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class DeleteDirectoryContextMenuItemModel : ContextMenuItemBase
{
    public DeleteDirectoryContextMenuItemModel()
    {
        DisplayName = "Delete";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/DeleteListItem_16x.png";
        InputGestureText = "Del";

        CommandCollection = new DeleteDirectoryCommandCollection();
    }
}
