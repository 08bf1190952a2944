/*
 * Chooses the container style for a tree item: group results get the directory style, and
 * everything else, null included, gets the file style. An unset property yields null.
 */
using SharedExplorer;
using System.Windows;
using System.Windows.Controls;

namespace ContentExplorer.Content.View
{
    public class TreeViewItemStyleSelector : StyleSelector
    {
        public Style TreeFileItemStyle { get; set; }
        public Style TreeDirectoryItemStyle { get; set; }

        public TreeViewItemStyleSelector() : base()
        {
        }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is IGroupResult)
            {
                return TreeDirectoryItemStyle;
            }
            return TreeFileItemStyle;
        }
    }
}
