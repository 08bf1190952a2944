/*
 * A file entry whose cut flag the paste commands read after copying.
 */
namespace ContentExplorer
{
    public interface ICuttable : IFileEntry
    {
        bool IsCut { get; set; }
    }
}
