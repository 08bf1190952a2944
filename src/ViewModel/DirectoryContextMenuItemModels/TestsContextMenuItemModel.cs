/*
 * Directory context menu entry whose constructor sets only the label for creating a Tests .cs file
 * and the create icon.
 */
using ContentExplorer.Content.Model;

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class TestsContextMenuItemModel : ContextMenuItemBase
{
    public TestsContextMenuItemModel()
    {
        DisplayName = "Create Tests (.cs)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
