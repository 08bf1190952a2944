/*
 * Numeric IDs for the Content Explorer toolbar commands. None is zero, and the others run
 * consecutively from Home to ShowSharedInclusions.
 */
namespace ContentExplorer.Content.Constants
{
    public enum ContentExplorerToolbarEnum
    {
        None = 0x0000,

        Home = 0x114E,
        Property = 0x114F,
        Sync = 0x1150,
        CollapseAll = 0x1151,
        ExpandAll = 0x1152,
        RefreshContent = 0x1153,
        EnableTreeViewVirtualization = 0x1154,

        Preview = 0x1155,

        ExpandChildrenOfSelection = 0x1156,
        ExpandParamChildren = 0x1157,
        ExpandEventHandlerChildren = 0x1158,
        ShowSharedInclusions = 0x1159,
    }
}
