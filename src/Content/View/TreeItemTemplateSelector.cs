/*
 * Chooses the data template for a tree item: group results get the directory template, and every
 * other item, null included, gets the file template. An unset template property makes the selector
 * return null.
 */
using ContentExplorer.Content.Model;
using SharedExplorer;
using System.Windows;
using System.Windows.Controls;

namespace ContentExplorer.Content.View
{
    public class TreeItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TreeDirectoryItemTemplate{get;set;}
        public DataTemplate TreeFileItemTemplate{get;set;}
        
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is IGroupResult)
            {
                return TreeDirectoryItemTemplate;
            }

            return TreeFileItemTemplate;
        }
    }
}
