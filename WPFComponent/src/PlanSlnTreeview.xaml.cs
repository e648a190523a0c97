/*
 * Wraps a TreeViewComboBox that it creates and adds to the root panel, forwarding node additions
 * to it and remembering one selected leaf by tag. A leaf becomes selected when clicked or, after
 * Reset, as the first leaf found. SelectedTag stays -1 until either happens.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WPFComponent.Common;
using WPFComponent.Model;

namespace WPFComponent
{
    /// <summary>
    /// PlanSlnTreeview.xaml 的交互逻辑
    /// </summary>
    public partial class PlanSlnTreeview : UserControl
    {
        private TreeViewComboBox _tvc = null;
        private int _selectedTag = -1;

        public PlanSlnTreeview()
        {
            InitializeComponent();
            // The handler passed here is how left-button presses on tree items reach
            // OnTreeViewItemLeftDown. The separator is the same character that method puts between
            // the parent and leaf names.
            _tvc = new TreeViewComboBox(new TreeViewMouseEventHandler(OnTreeViewItemLeftDown), @"|", "ItemTemplate1");
            root.Children.Add(_tvc);
        }

        /// <summary>
        /// 原来的OnSingleClick，是为了在treeview中单击选中一个node后显示在下拉框的Text中
        /// 这里的具体处理逻辑是，只针对叶子结点有效（没有子节点时有效），将选中的叶子结点名显示
        /// 到下拉框Text显示位置中，然后将该节点的tag保存着，给外部调用者使用。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="tag"></param>
        private void OnTreeViewItemLeftDown(object sender, int tag)
        {
            TreeNodeInfo tni = _tvc.GetNodeByTag(tag);
            if (_tvc.GetSubNodesCount(tag) == 0)//叶子结点
            {
                TreeNodeInfo tniParent = _tvc.GetParent(tag);
                string strDisplay = tni.Name;
                if (tniParent != null)
                {
                    string strParentName = tniParent.Name;
                    // At most two characters of the parent's name are kept, and Math.Min avoids an
                    // exception on shorter names. Leaf "Cam1" under parent "North" shows as
                    // "No|Cam1".
                    strParentName = strParentName.Substring(0, Math.Min(2, strParentName.Length));
                    strDisplay = strParentName + @"|" + strDisplay;
                }
                _tvc.TreeViewChkItemsStr = strDisplay;
                _selectedTag = tni.Tag;
            }
        }

        //添加一个节点
        public int AddNode(TreeNodeInfo tni, int parentNodeTag, int prevNodeTag)
        {
            int iAddResTag = _tvc.AddNode(tni, parentNodeTag, prevNodeTag);
            return iAddResTag;
        }

        //为了在AddNode以后自动选择第一个叶子结点，需要重置每个结点信息
        public void Reset()
        {
            ItemCollection ics = _tvc.CandidateItems;
            bool isFirstChild = true;
            // isFirstChild is shared by ref across the whole walk, so only the first leaf in
            // depth-first order becomes selected. Items that are not TreeNodeInfo are skipped.
            foreach (object obj in ics)
            {
                TreeNodeInfo tni = obj as TreeNodeInfo;
                if (tni != null)
                {
                    ResetTreeNodeInfo(tni, ref isFirstChild);
                }
            }
        }

        private void ResetTreeNodeInfo(TreeNodeInfo tni, ref bool isFirstChild)
        {
            if (tni != null)
            {
                int subNodeCnt = _tvc.GetSubNodesCount(tni.Tag);
                if (subNodeCnt > 0)
                {
                    // Branch nodes get their child count from the combo box as memo text, for
                    // example "(3)". Leaves keep their memo untouched.
                    string subSubNodesStr = @"(" + subNodeCnt.ToString() + @")";
                    tni.MemoText = subSubNodesStr;

                    foreach (TreeNodeInfo tniSub in tni.Children)
                    {
                        ResetTreeNodeInfo(tniSub, ref isFirstChild);
                    }
                }
                else
                {
                    if (isFirstChild)
                    {
                        isFirstChild = false;
                        // Unlike a click, this shows the leaf's own name without the parent
                        // prefix.
                        _selectedTag = tni.Tag;
                        _tvc.TreeViewChkItemsStr = tni.Name;
                    }
                }
            }
        }

        public int SelectedTag
        {
            get
            {
                return _selectedTag;
            }
        }


    }
}
