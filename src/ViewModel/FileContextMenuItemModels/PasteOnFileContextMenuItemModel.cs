/*
 * File-level paste entry that adds nothing of its own; the base constructor supplies label, icon,
 * "Ctrl+V" text and PasteFileCommandCollection.
 */
#region

using ContentExplorer.Content.Model;
using ContentExplorer.ViewModel.DirectoryContextMenuItemModels;
using SharedExplorer.Commands;

#endregion

namespace ContentExplorer.ViewModel.FileContextMenuItemModels;

public class PasteOnFileContextMenuItemModel : PasteContextMenuItemModel
{
    public PasteOnFileContextMenuItemModel()
    {
    }
}
