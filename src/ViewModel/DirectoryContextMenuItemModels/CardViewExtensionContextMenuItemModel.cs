/*
 * Directory context menu entry whose constructor sets only the label for creating a
 * CardViewExtension .xml file and the shared create icon.
 */
#region

using ContentExplorer.Content.Model;

#endregion

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class CardViewExtensionContextMenuItemModel : ContextMenuItemBase
{
    public CardViewExtensionContextMenuItemModel()
    {
        DisplayName = "Create CardViewExtension (.xml)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
