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

        Preview = 0x1155,
    }
}
