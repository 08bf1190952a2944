/*
 * Exposes the FileInfo of a node that is backed by a file.
 */
namespace ContentExplorer
{
    using System.IO;

    public interface IFileEntry
    {
        FileInfo Info { get; }
    }
}
