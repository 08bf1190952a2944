/*
 * Directory context menu entry whose constructor sets only the label for creating a custom
 * validator .cs file and the create icon.
 */
#region

using ContentExplorer.Content.Model;

#endregion

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class ValidatorContextMenuItemModel : ContextMenuItemBase
{
    public ValidatorContextMenuItemModel()
    {
        DisplayName = "Create Custom Validator (.cs)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
