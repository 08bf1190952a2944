/*
 * Directory context menu entry whose constructor sets only the label for creating a RequestHandler
 * .cs file and the shared create icon.
 */
using ContentExplorer.Content.Model;

namespace ContentExplorer.ViewModel.DirectoryContextMenuItemModels;

public class RequestHandlerContextMenuItemModel : ContextMenuItemBase
{
    public RequestHandlerContextMenuItemModel()
    {
        DisplayName = "Create RequestHandler (.cs)";
        IconPath = "pack://application:,,,/ContentExplorer;component/Resources/Create_16x.png";
    }
}
