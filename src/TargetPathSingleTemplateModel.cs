/*
 * Restricts TargetPathTemplateModel to one selection: SelectedDirectory holds a single display
 * key, and SelectedDirectoryInfo resolves it to its directory.
 */
using System.Collections.Generic;
using System.Linq;

namespace ContentExplorer
{
    public class TargetPathSingleTemplateModel : TargetPathTemplateModel
    {
        public TargetPathSingleTemplateModel(List<ContentDirectoryInfo> targets) : base(targets)
        {
        }

        public string SelectedDirectory
        {
            // Null when nothing is selected; throws if the underlying list holds more than one
            // key.
            get => SelectedDirectories.SingleOrDefault();
            set
            {
                // Clearing before adding keeps exactly one entry in the list after every set.
                SelectedDirectories.Clear();
                SelectedDirectories.Add(value);
            }
        }
        /// <summary>
        /// Requires a selection whose key is among the options; with nothing selected, the lookup
        /// uses a null key and throws.
        /// </summary>
        public ContentDirectoryInfo SelectedDirectoryInfo { get => m_targetDirectoryOptions[SelectedDirectory]; }
    }
}
