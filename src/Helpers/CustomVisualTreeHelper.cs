/*
 * Walks the WPF visual tree in three ways: upward to find an ancestor of a given type, downward to
 * collect or find descendants, and from a drop point in a tree view to the item under it. Every
 * method reads the tree only through VisualTreeHelper, so elements that are not in the visual tree
 * are never seen.
 */
using ContentExplorer.Content.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ContentExplorer.Helpers
{
    public static class CustomVisualTreeHelper
    {
        /// <summary>
        /// Starts from the parent of control, never control itself, and climbs until it reaches the
        /// root. Returns null when nothing matches.
        /// </summary>
        public static T GetParentType<T>(DependencyObject control, string controlName = null)
            where T : DependencyObject
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            do
            {
                DependencyObject parent = VisualTreeHelper.GetParent(control);
                if (parent is T parentT)
                {
                    // When a name is given, only a ContentControl with that Name counts. Other
                    // ancestors of type T are passed over and the climb continues.
                    if (!string.IsNullOrWhiteSpace(controlName))
                    {
                        if (parentT is ContentControl contentControl && contentControl.Name == controlName)
                        {
                            return parentT;
                        }
                    }
                    else
                    {
                        return parentT;
                    }
                }
                control = parent;
            } while (control != null);

            return null;
        }

        /// <summary>
        /// Searches depth-first in child order, adding a matching FrameworkElement before its own
        /// matches. E.g. Grid &gt; Border &gt; TextBox with T = FrameworkElement yields Border,
        /// then TextBox.
        /// </summary>
        public static IList<T> FindAllChildren<T>(DependencyObject parent)
            where T : DependencyObject
        {
            List<T> lst = new List<T>();

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < childrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child != null)
                {
                    if (child is T t)
                    {
                        // A child of type T that is not a FrameworkElement is neither added nor
                        // searched, because the continue below skips its whole subtree.
                        if (t is FrameworkElement)
                        {
                            lst.Add(t);
                            IList<T> children = FindAllChildren<T>(child);
                            if (children != null && children.Any())
                            {
                                lst.AddRange(children);
                            }
                        }
                        continue;
                    }

                    // Children of another type are not collected, but their subtrees are still
                    // searched.
                    var descendants = FindAllChildren<T>(child);
                    if (descendants != null && descendants.Any())
                        lst.AddRange(descendants);
                }                
            }
            return lst;
        }

        /// <summary>
        /// Depth-first search that returns the first match. A null parent, or no match at all,
        /// gives null.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }

            T foundChild = null;
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < childrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T t)
                {
                    // A null or empty name accepts the first child of type T it meets.
                    if (string.IsNullOrEmpty(childName))
                    {
                        foundChild = t;
                        break;
                    }
                    else if (child is FrameworkElement frameworkElement && frameworkElement.Name == childName)
                    {
                        foundChild = t;
                        break;
                    }
                }

                // Not the child sought, but its children may hold it, even below a child of the same type.
                foundChild = FindChild<T>(child, childName);
                if (foundChild != null)
                {
                    break;
                }
            }

            return foundChild;
        }

        /// <summary>
        /// Hit-tests the drag position, then climbs from the element hit to the nearest
        /// TreeViewItem bound to an Item. pItemNode stays null if the climb reaches the tree view
        /// first.
        /// </summary>
        public static void FindDropTarget(TreeView tv, out TreeViewItem pItemNode, DragEventArgs pDragEventArgs)
        {
            pItemNode = null;
            var hit = VisualTreeHelper.HitTest(tv, pDragEventArgs.GetPosition(tv));
            var item = hit.VisualHit;
            for (; item != null; item = VisualTreeHelper.GetParent(item))
            {
                if (item is TreeViewItem treeItem)
                {

                    // Item containers bound to other kinds of data are skipped, so the climb can
                    // reach an enclosing Item node.
                    if (treeItem.DataContext is Item)
                    {                        
                        pItemNode = treeItem;
                        break;
                    }
                }
                else if (item == tv)
                {
                    Console.WriteLine("Found treeview instance");
                    break;
                }
            }
        }
    }
}
