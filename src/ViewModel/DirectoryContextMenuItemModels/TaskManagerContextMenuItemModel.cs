/*
 * Directory context menu entry whose constructor sets only the label for creating a TaskManager
 * .cs file and the create icon.
 */
using ContentExplorer.Content.Model;

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class TaskManagerContextMenuItemModel : ContextMenuItemBase
{
    public TaskManagerContextMenuItemModel()
    {
        DisplayName = "Create TaskManager (.cs)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
