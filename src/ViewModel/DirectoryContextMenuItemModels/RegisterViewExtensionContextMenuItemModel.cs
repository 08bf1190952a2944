/*
 * Directory context menu entry whose constructor sets only the label for creating a
 * RegisterViewExtension .xml file and the shared create icon, nothing else.
 */
#region

using ContentExplorer.Content.Model;

#endregion

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class RegisterViewExtensionContextMenuItemModel : ContextMenuItemBase
{
    public RegisterViewExtensionContextMenuItemModel()
    {
        DisplayName = "Create RegisterViewExtension (.xml)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
