/*
 * Exposes the list of content directories behind a node, possibly several.
 */
namespace ContentExplorer
{
    using System.Collections.Generic;

    public interface IDirectoryInfoCollection
    {
        List<ContentDirectoryInfo> ContentDirectories { get; }
    }
}
