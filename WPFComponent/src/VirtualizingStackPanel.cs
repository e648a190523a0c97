/*
 * Makes the base panel's protected BringIndexIntoView public, so outside code can scroll the item
 * at an index into view.
 */
namespace WPFComponent
{
    /// <summary>
    /// TreeView 的项面板，公开按索引滚动到可见
    /// </summary>
    public class VirtualizingStackPanel : System.Windows.Controls.VirtualizingStackPanel
    {
        public void BringIntoView(int index)
        {
            BringIndexIntoView(index);
        }
    }
}
