/*
 * Toolbar IDs for the Go To window; Preview reuses the Content Explorer toolbar's value.
 */
namespace ContentExplorer.Content.Constants
{
    public enum GoToWindowToolbarEnum
    {
        None = 0x0000,

        Preview = 0x1155,
        ShowCaseSensitiveSearching = 0x1156,
    }
}
