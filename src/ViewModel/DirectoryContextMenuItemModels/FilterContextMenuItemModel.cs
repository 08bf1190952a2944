/*
 * Directory context menu entry whose constructor sets only the label for creating a Filter .cs
 * file and the create icon.
 */
#region

using ContentExplorer.Content.Model;

#endregion

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class FilterContextMenuItemModel : ContextMenuItemBase
{
    public FilterContextMenuItemModel()
    {
        DisplayName = "Create Filter (.cs)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
