/*
 * Directory context menu entry whose constructor sets only the label for creating a
 * CalculatedProperty .cs file and the shared create icon.
 */
#region

using ContentExplorer.Content.Model;

#endregion

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class CalculatedPropertyContextMenuItemModel : ContextMenuItemBase
{
    public CalculatedPropertyContextMenuItemModel()
    {
        DisplayName = "Create CalculatedProperty (.cs)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
