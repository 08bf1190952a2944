/*
 * Directory context menu entry whose constructor sets only the label for creating a
 * CardViewModelExtension .cs file and the shared create icon.
 */
using ContentExplorer.Content.Model;

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class CardViewModelExtensionContextMenuItemModel : ContextMenuItemBase
{
    public CardViewModelExtensionContextMenuItemModel()
    {
        DisplayName = "Create CardViewModelExtension (.cs)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
