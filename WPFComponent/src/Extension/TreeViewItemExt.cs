/*
 * Counts a TreeViewItem's TreeViewItem ancestors in the visual tree, so root items have depth 0
 * and their children depth 1.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFComponent.Extension
{
    public static class TreeViewItemExt
    {
        public static int GetDepth(this TreeViewItem item)
        {
            int depth = 0;
            while ((item = item.GetAncestor<TreeViewItem>()) != null)
                depth++;

            return depth;
        }
    }
}
