/*
 * Directory context menu entry whose constructor sets only the label for creating a RegisterView
 * .xml file and the shared create icon.
 */
#region

using ContentExplorer.Content.Model;

#endregion

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class RegisterViewContextMenuItemModel : ContextMenuItemBase
{
    public RegisterViewContextMenuItemModel()
    {
        DisplayName = "Create RegisterView (.xml)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
