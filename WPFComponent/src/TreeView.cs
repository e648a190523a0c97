/*
 * A WPF tree control that keeps its own model of TreeNodeInfo objects under a hidden root whose
 * Children collection is bound as ItemsSource, so the root itself is never shown. Callers address
 * nodes by integer tags that AddNode hands out from a counter, and most public methods find a node
 * by a depth-first search from the root. SetCheckState and VerifyState keep check states
 * consistent between a node, its descendants and its ancestors, and CheckedItems mirrors the
 * checked nodes. _currentSelected is the selection that mouse, command, search and selection-guard
 * handlers all update or restore. Searches collect name matches, and repeated calls with the same
 * keywords step through them, scrolling each one into view along its child-index path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using WPFComponent.Common;
using WPFComponent.Extension;
using WPFComponent.Common.LogHelper;
using WPFComponent.Model;

namespace WPFComponent
{
    /// <summary>
    /// 树
    /// </summary>
    public partial class TreeView : System.Windows.Controls.TreeView, INotifyPropertyChanged
    {
        #region 常量

        // 常量
        private const int FAILED = -1;
        /// <summary>
        /// Both image names are passed by ref, with the property names, to
        /// Utility.InitImageSourceProperty in the static constructor, which assigns
        /// ExpandPicProperty and CollapsePicProperty.
        /// </summary>
        private const string EXPAND_PIC = "tree_expand_state_01.png";
        private const string COLLAPSE_PIC = "tree_expand_state_02.png";
        /// <summary>
        /// GetRelatedTags writes this value into each ref output that has no matching node, such as
        /// the parent of a top-level node.
        /// </summary>
        private const int INVALID_TAG = -1;

        /// <summary>
        /// Template part name looked up inside the TreeViewItem under the mouse by FindButtons to
        /// reach the header's ContentPresenter.
        /// </summary>
        private const string NODE_HEADER_NAME = "PART_Header";
        /// <summary>
        /// Name of the ScrollViewer inside this control's template. It is looked up lazily, only
        /// once the template has been applied.
        /// </summary>
        private const string SCROLLVIEWER_NAME = "_tv_scrollviewer_";
        #endregion

        #region 依赖属性
        // 依赖属性
        public static readonly DependencyProperty ItemNormalColorProperty;
        public static readonly DependencyProperty ItemHoverColorProperty;
        public static readonly DependencyProperty ItemSelectedColorProperty;
        public static readonly DependencyProperty ItemHeightProperty;
        /// <summary>
        /// Unlike the other properties, these two are not registered with
        /// DependencyProperty.Register here. They are filled in by reference in the static
        /// constructor.
        /// </summary>
        public static readonly DependencyProperty ExpandPicProperty;
        public static readonly DependencyProperty CollapsePicProperty;
        public static readonly DependencyProperty ButtonClickCommandProperty;
        public static readonly DependencyProperty CheckBoxClickCommandProperty;
        [Category("Item")]
        public System.Windows.Media.Brush ItemNormalColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ItemNormalColorProperty); }
            set { SetValue(ItemNormalColorProperty, value); }
        }
        [Category("Item")]
        public System.Windows.Media.Brush ItemHoverColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ItemHoverColorProperty); }
            set { SetValue(ItemHoverColorProperty, value); }
        }
        [Category("Item")]
        public System.Windows.Media.Brush ItemSelectedColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ItemSelectedColorProperty); }
            set { SetValue(ItemSelectedColorProperty, value); }
        }
        [Category("Item")]
        public double ItemHeight
        {
            // AddNode copies this value into each node when it is added. Changing it later does
            // not touch nodes that already exist.
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }
        [Category("ToggleButton")]
        public System.Windows.Media.ImageSource ExpandPic
        {
            get { return (System.Windows.Media.ImageSource)GetValue(ExpandPicProperty); }
            set { SetValue(ExpandPicProperty, value); }
        }
        [Category("ToggleButton")]
        public System.Windows.Media.ImageSource CollapsePic
        {
            get { return (System.Windows.Media.ImageSource)GetValue(CollapsePicProperty); }
            set { SetValue(CollapsePicProperty, value); }
        }
        #endregion

        #region public成员变量

        /// <summary>
        /// The default RoutedCommand lives in the property metadata, so every TreeView that keeps
        /// the default shares that one instance. LoadItemTemplate binds whichever command is set at
        /// the moment it runs.
        /// </summary>
        public RoutedCommand ButtonClickCommand
        {
            get { return (RoutedCommand)GetValue(ButtonClickCommandProperty); }
            set { SetValue(ButtonClickCommandProperty, value); }
        }

        public RoutedCommand CheckBoxClickCommand
        {
            get { return (RoutedCommand)GetValue(CheckBoxClickCommandProperty); }
            set { SetValue(CheckBoxClickCommandProperty, value); }
        }


        /// <summary>
        /// Always the same collection instance. SetCheckState, AddNode, DeleteNode, ClearCheck,
        /// AllCheck and ClearNodes update it, and several of them raise PropertyChanged for
        /// "CheckedItems" only when membership actually changes.
        /// </summary>
        public ObservableCollection<Model.TreeNodeInfo> CheckedItems
        {
            get { return _checkedItems; }
        }

        /// <summary>
        /// 公开变量，获取当前选中节点
        /// </summary>
        public Model.TreeNodeInfo CurrentSelected
        {
            // This is the model node this control last marked as selected. It can differ from the
            // base SelectedItem, which mi_Click uses instead.
            get { return _currentSelected; }
        }
        #endregion

        #region event & delegate
        public event PropertyChangedEventHandler PropertyChanged
        {
            // The explicit accessors store handlers in _propertyChanged, which is the field
            // RaisePropertyChanged invokes.
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        /// <summary>
        /// 公开给外部的回调函数，处理鼠标左键按下
        /// </summary>
        public TreeViewMouseEventHandler ItemLeftDown
        {
            // Each callback is one delegate slot: assigning replaces any earlier handler, and null
            // means the matching UI event calls nothing.
            get { return _itemLeftDown; }
            set { _itemLeftDown = value; }
        }

        /// <summary>
        /// 公开给外部的回调函数，处理鼠标左键双击
        /// </summary>
        public TreeViewMouseEventHandler ItemLeftDoubleClick
        {
            get { return _itemLeftDoubleClick; }
            set { _itemLeftDoubleClick = value; }
        }

        /// <summary>
        /// 拖放回调函数委托
        /// </summary>
        public TreeViewDragingHandler OnDragging
        {
            // Reads and writes the drag controller's handler directly, so it only works after the
            // constructor has created _treeViewDragCtrl.
            get { return _treeViewDragCtrl.DraggingHandler; }
            set { _treeViewDragCtrl.DraggingHandler = value; }
        }

        /// <summary>
        /// 公开给外部的回调函数，处理鼠标右键单击
        /// </summary>
        public TreeViewMouseEventHandler ItemRightDown
        {
            get { return _itemRightDown; }
            set { _itemRightDown = value; }
        }
        /// <summary>
        /// 公开事件，鼠标从外界进入控件
        /// </summary>
        public System.Action ControlEnter
        {
            get { return _controlEnter; }
            set { _controlEnter = value; }
        }

        /// <summary>
        /// 公开事件，鼠标离开控件
        /// </summary>
        public System.Action ControlLeave
        {
            get { return _controlLeave; }
            set { _controlLeave = value; }
        }

        /// <summary>
        /// 公开事件，节点展开
        /// </summary>
        public NodeExpanderHandler NodeExpand
        {
            get { return _nodeExpand; }
            set { _nodeExpand = value; }
        }

        /// <summary>
        /// 公开事件，节点折叠
        /// </summary>
        public NodeCollapseHandler NodeCollapse
        {
            get { return _nodeCollapse; }
            set { _nodeCollapse = value; }
        }

        /// <summary>
        /// 公开事件，点击节点的按钮
        /// </summary>
        public ButtonClickHandler ButtonClick
        {
            get { return _buttonClick; }
            set { _buttonClick = value; }
        }

        /// <summary>
        /// 公开事件，鼠标从外界进入节点
        /// </summary>
        public TreeViewMouseEventHandler ItemMouseEnter
        {
            get { return _itemMouseEnter; }
            set { _itemMouseEnter = value; }
        }

        /// <summary>
        /// 公开事件，鼠标离开节点
        /// </summary>
        public TreeViewMouseEventHandler ItemMouseLeave
        {
            get { return _itemMouseLeave; }
            set { _itemMouseLeave = value; }
        }

        /// <summary>
        /// 公开事件，右键菜单项点击
        /// </summary>
        public MenuitemClickHandler MenuItemClick
        {
            get { return _menuItemClick; }
            set { _menuItemClick = value; }
        }

        /// <summary>
        /// 公开事件，某个checkbox被点击
        /// </summary>
        public CheckBoxClickHandler CheckBoxClick
        {
            get { return _checkBoxClick; }
            set { _checkBoxClick = value; }
        }
        #endregion

        /// <summary>
        /// 搜索关键字
        /// </summary>
        public string SearchKeyword
        {
            // Only SearchNode(string), when given a different keyword, and ClearNodes change this
            // value.
            get { return _searchKeyword; }
        }

        /// <summary>
        /// 多关键字字段，应用于字段内字符串相似度搜索
        /// </summary>
        public List<string> SearchKeywordList
        {
            // SearchNode(List) stores the caller's list reference without copying it. If the
            // caller later mutates that list and passes the same object again, isStrListEqual
            // compares the list with itself and takes the "same search" path.
            get { return _searchKeywordList; }
        }

        #region 构造函数
        static TreeView()
        {
            ItemNormalColorProperty = DependencyProperty.Register("ItemNormalColor",
                typeof(System.Windows.Media.Brush), typeof(TreeView), new PropertyMetadata(Brushes.White));
            ItemHoverColorProperty = DependencyProperty.Register("ItemHoverColor",
                typeof(System.Windows.Media.Brush), typeof(TreeView), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xE7, 0xE7, 0xE7))));
            ItemSelectedColorProperty = DependencyProperty.Register("ItemSelectedColor",
                typeof(System.Windows.Media.Brush), typeof(TreeView), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(200, 204, 211))));
            // Default row height of 25.0, which AddNode copies into each new node.
            ItemHeightProperty = DependencyProperty.Register("ItemHeight",
                typeof(double), typeof(TreeView),new PropertyMetadata(25.0));
            ExpandPicProperty = null;
            CollapsePicProperty = null;
            ButtonClickCommandProperty = DependencyProperty.Register("ButtonClickCommand",                
                typeof(RoutedCommand), typeof(TreeView), new PropertyMetadata(new RoutedCommand()) );
            CheckBoxClickCommandProperty = DependencyProperty.Register("CheckBoxClickCommand",
                typeof(RoutedCommand), typeof(TreeView), new PropertyMetadata(new RoutedCommand()));

            // C# allows a static readonly field to be passed by ref only inside the static
            // constructor, which is why these two initialisations happen here.
            Utility.InitImageSourceProperty(ref ExpandPicProperty, "ExpandPic", EXPAND_PIC, typeof(TreeView));
            Utility.InitImageSourceProperty(ref CollapsePicProperty, "CollapsePic", COLLAPSE_PIC, typeof(TreeView));
        }

        public TreeView()
        {
            InitializeComponent();

            GlobalInfo.SetGlobalFontFamily(this);

            // The root's tag is 0, and AddNode starts issuing tags at 1, so the root never
            // collides with a real node. The public GetNodeByTag rejects tag <= 0, but the private
            // overload still accepts 0, so AddNode(node, 0, ...) adds a top-level node.
            _rootNode.Tag = 0;
            // Only the root's children are shown as top-level items; the root itself has no
            // container.
            this.ItemsSource = _rootNode.Children;
            // The drag controller is given this control, and the mouse handlers below forward
            // their events to it.
            _treeViewDragCtrl = new TreeViewDragCtrl(this);
        }

        #endregion

        #region 私有成员

        /// <summary>
        /// Holds the nodes whose IsChecked is true, maintained incrementally rather than recomputed
        /// from the tree.
        /// </summary>
        private ObservableCollection<Model.TreeNodeInfo> _checkedItems = new ObservableCollection<Model.TreeNodeInfo>();

        /// <summary>
        /// 选中节点的TreeNodeInfo类
        /// </summary>
        private Model.TreeNodeInfo _currentSelected = null;

        /// <summary>
        /// 属性改变回调函数委托
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged = null;

        private TreeViewMouseEventHandler _itemLeftDown = null;
        private TreeViewMouseEventHandler _itemLeftDoubleClick = null;
        private TreeViewMouseEventHandler _itemRightDown = null;

        private System.Action _controlEnter = null;
        private System.Action _controlLeave = null;

        private NodeExpanderHandler _nodeExpand = null;
        private NodeCollapseHandler _nodeCollapse = null;
        private ButtonClickHandler _buttonClick = null;
        private TreeViewMouseEventHandler _itemMouseEnter = null;
        private TreeViewMouseEventHandler _itemMouseLeave = null;

        private MenuitemClickHandler _menuItemClick = null;
        private CheckBoxClickHandler _checkBoxClick = null;

        /// <summary>
        /// 所有节点的根结点
        /// </summary>
        private readonly Model.TreeNodeInfo _rootNode = new Model.TreeNodeInfo();

        /// <summary>
        /// 搜索结果TreeNodeInfo列表
        /// </summary>
        private List<Model.TreeNodeInfo> _lstSearchResult = new List<Model.TreeNodeInfo>();

        /// <summary>
        /// 搜索关键字
        /// </summary>
        private string _searchKeyword = string.Empty;

        /// <summary>
        /// 多关键字字段，应用于字段内字符串相似度搜索
        /// </summary>
        private List<string> _searchKeywordList = new List<string>();

        /// <summary>
        /// 相似搜索的次数计数器
        /// </summary>
        private int _sameSearchCount = 0;

        // 用来保存最大tag
        private int _maxTag = 0;

        /// <summary>
        /// 鼠标拖动的控制类
        /// </summary>
        private TreeViewDragCtrl _treeViewDragCtrl = null;

        /// <summary>
        /// The TreeViewItem currently under the mouse. Border_MouseEnter sets it and
        /// Border_MouseLeave clears it, and FindButtons can only work while it is set.
        /// </summary>
        private TreeViewItem _nodeMouseOver = null;

        /// <summary>
        /// Horizontal offset saved by TreeViewItem_RequestBringIntoView and restored on the next
        /// ScrollChanged.
        /// </summary>
        private double treeViewHorizScrollPos = 0;
        /// <summary>
        /// Set before an item is brought into view and cleared after the next ScrollChanged, so the
        /// horizontal offset is restored exactly once.
        /// </summary>
        private bool treeViewResetHorizScroll = false;
        /// <summary>
        /// Cached on first lookup by whichever of SetIsDeferredScrollingEnabled or
        /// TreeViewItem_RequestBringIntoView runs first. That same lookup attaches the
        /// ScrollChanged handler once.
        /// </summary>
        private ScrollViewer treeViewScrollViewer = null;

        /// <summary>
        /// Node types registered by AddKeywordType, each paired with a colour. When the list is
        /// non-empty, only nodes of these types count as search results.
        /// </summary>
        private List<KeywordTypeColor> _typeColorList = new List<KeywordTypeColor>();
        #endregion

        #region 私有成员方法

        /// <summary>
        /// 属性改变事件触发函数
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        private void RaisePropertyChanged(string propertyName)
        {
            if(null != _propertyChanged)
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 根据事件信息，返回对应TreeViewItem的TreeNodeInfo类
        /// </summary>
        /// <param name="e">RoutedEventArgs</param>
        /// <returns>TreeNodeInfo</returns>
        private TreeNodeInfo FindParentNodeInfo(RoutedEventArgs e)
        {
            TreeNodeInfo tmpTni = null;
            // Walks up the visual tree from the element that raised the event to the nearest
            // TreeViewItem. Its Header is the bound data item, so null is returned when no item is
            // found or the header is not a TreeNodeInfo.
            TreeViewItem tmpParentItem = (e.OriginalSource as DependencyObject).VisualUpwardSearch<TreeViewItem>() as TreeViewItem;
            if (null != tmpParentItem)
                tmpTni = tmpParentItem.Header as TreeNodeInfo;
            return tmpTni;
        }

        /// <summary>
        /// 根据Tag追溯到对应的TreeNodeInfo类型
        /// </summary>
        /// <param name="tni">根据该TreeNodeInfo 节点递归遍历</param>
        /// <returns>匹配的TreeNodeInfo</returns>
        private TreeNodeInfo GetNodeByTag(TreeNodeInfo tni, int tag)
        {
            // Depth-first, pre-order search that returns the first node whose Tag equals tag; a
            // null start node means the search begins at the root. For example, with root(0)
            // holding 1 (children 2 and 3) and 4, looking up 3 visits 0, 1, 2 and then matches 3,
            // never reaching 4.
            TreeNodeInfo tmpTni = null;
            if (null == tni)
                tni = _rootNode;

            if (tni.Tag.Equals(tag))
                tmpTni = tni;
            else
            {
                foreach (TreeNodeInfo child in tni.Children)
                {
                    TreeNodeInfo tmp = GetNodeByTag(child, tag);
                    if (null != tmp)
                    {
                        tmpTni = tmp;
                        break;
                    }
                }
            }
            return tmpTni;
        }

        /// <summary>
        /// 设置搜索结果
        /// </summary>
        /// <param name="keyword">关键字</param>
        private void SetSearchResult(string keyword)
        {
            // Wraps a single keyword into a one-element list so both search forms share the
            // list-based matching.
            List<string> kwl = new List<string>();
            kwl.Add(keyword);
            SetSearchResult(kwl);
        }

        /// <summary>
        /// Flattens the tree in pre-order and keeps nodes whose Name contains any keyword, using a
        /// case-sensitive ordinal match. An empty keyword list only empties the result list and
        /// leaves every node's KeywordList untouched.
        /// </summary>
        private void SetSearchResult(List<string> keywordList)
        {
            if (keywordList.Any())
            {
                // 搜索的多关键字列表
                List<TreeNodeInfo> lstNodes = GetNodesList(_rootNode);
                if (null != lstNodes)
                {
                    List<TreeNodeInfo> tmpLst = new List<TreeNodeInfo>();
                    var result = from nodeItem in lstNodes
                                 where (null != nodeItem.Name
                                     && (from keyword in keywordList
                                         where nodeItem.Name.Contains(keyword)
                                         select keyword).Any())
                                 select nodeItem;

                    if (null != result)
                    {
                        foreach (TreeNodeInfo tni in result)
                        {
                            // When colour types are registered, a name match is kept only if its
                            // NodeType is registered; the first matching entry supplies the
                            // colour. Example: types {(2, Red)} and keyword "ab" keep "abc" of
                            // type 2 and colour it red, while "xab" of type 5 has its KeywordList
                            // cleared and is dropped.
                            if (_typeColorList.Count > 0)
                            {
                                tni.KeywordList.Clear();
                                foreach (KeywordTypeColor ktc in _typeColorList)
                                {
                                    if (tni.NodeType == ktc.Type)
                                    {
                                        foreach (string keyword in keywordList)
                                            tni.KeywordList.Add(keyword);
                                        tni.KeywordColor = new SolidColorBrush(ktc.Color);
                                        tmpLst.Add(tni);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                tni.KeywordList.Clear();
                                foreach (string keyword in keywordList)
                                    tni.KeywordList.Add(keyword);
                                tmpLst.Add(tni);
                            }
                        }
                        // The result list is replaced rather than merged, in pre-order, so
                        // SearchNode's step index refers to this new order on every call.
                        _lstSearchResult = tmpLst;
                    }
                }
            }
            else
            {
                if (null != _lstSearchResult)
                    _lstSearchResult.Clear();
            }
        }

        /// <summary>
        /// Returns every descendant of tni, but not tni itself, in pre-order. For root → A(A1, A2),
        /// B the result is [A, A1, A2, B], and a null input returns null.
        /// </summary>
        private List<TreeNodeInfo> GetNodesList(TreeNodeInfo tni)
        {
            if (null == tni)
                return null;

            List<TreeNodeInfo> lstNodes = new List<TreeNodeInfo>();            
            foreach (TreeNodeInfo t in tni.Children)
            {
                lstNodes.Add(t);
                List<TreeNodeInfo> tmpLst = GetNodesList(t);
                if (null != tmpLst && tmpLst.Count > 0)
                    lstNodes.AddRange(tmpLst);
            }
            return lstNodes;
        }

        /// <summary>
        /// Follows a comma-separated path of child indexes from the top level, produced by
        /// GetNodePath. At each level it realises the container, expanding intermediate levels so
        /// their children can be generated. It returns silently at the first unparsable index,
        /// out-of-range index or missing container, and only a fully walked path selects and
        /// focuses the node.
        /// </summary>
        private void ScrollToDesiredNode(string selectionPathStr)
        {
            string[] arr = selectionPathStr.Split(',');
            ItemsControl itemCtl = this as ItemsControl;
            for (int i = 0; i < arr.Length; i++)
            {
                bool success = false;
                int tmp = 0;
                if (int.TryParse(arr[i], out tmp))
                {
                    // Finds the first VirtualizingStackPanel beneath the current level. If none
                    // exists yet, one forced layout pass is tried so the template and panel can be
                    // created.
                    VirtualizingStackPanel vsp = this.FindVisualChild<VirtualizingStackPanel>(itemCtl);
                    if (null == vsp)
                    {
                        this.UpdateLayout();
                        vsp = this.FindVisualChild<VirtualizingStackPanel>(itemCtl);
                    }

                    if (null == vsp)
                        return;

                    // The index is checked against the current ItemsControl's item count; -1 (from
                    // IndexOf on a missing child) or a stale index fails here.
                    if (tmp >= 0 && tmp < itemCtl.Items.Count)
                    {
                        ItemsControl tmpItem = null;
                        tmpItem = itemCtl.ItemContainerGenerator.ContainerFromIndex(tmp) as ItemsControl;
                        if (null != tmpItem)
                        {
                            // An existing container is only scrolled to at the last level. A
                            // missing one is a virtualised item, so the panel brings that index
                            // into view to generate it and the container is fetched again.
                            if (i == arr.Length - 1)
                                vsp.BringIntoView(tmp);
                        }
                        else
                        {
                            vsp.BringIntoView(tmp);
                            tmpItem = itemCtl.ItemContainerGenerator.ContainerFromIndex(tmp) as ItemsControl;
                        }

                        success = true;
                        itemCtl = tmpItem;
                        TreeViewItem tmpItem2 = tmpItem as TreeViewItem;
                        if (null != tmpItem2)
                        {
                            if (!tmpItem2.IsExpanded)
                            {
                                // Only intermediate levels are expanded so their children can be
                                // reached; the target node keeps its expansion state, and
                                // ExpandToNode applies expandSelf separately.
                                if(i != arr.Length -1)
                                    tmpItem2.IsExpanded = true;
                            }
                        }
                    }
                }
                // success stays false for a non-integer or out-of-range index, and itemCtl is null
                // when no container could be generated; either way the walk stops without changing
                // the selection.
                if (!success || null == itemCtl)
                    return;
            }

            TreeViewItem tmpSelected = itemCtl as TreeViewItem;
            if (null != tmpSelected)
            {
                TreeNodeInfo tni = tmpSelected.Header as TreeNodeInfo;
                // Deselects the previous node only if its tag differs, so selecting the same node
                // again leaves IsSelected true instead of toggling it off and on.
                if(null != _currentSelected && !_currentSelected.Tag.Equals(tni.Tag))
                {
                    _currentSelected.IsSelected = false;
                }
                _currentSelected = tni;
                _currentSelected.IsSelected = true;
                tmpSelected.Focus();
            }
        }

        private T FindVisualChild<T>(Visual visual) where T : Visual
        {
            // Depth-first search in which each child's whole subtree is searched before the next
            // sibling, returning the first element of type T. It returns null when none exists.
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(visual); i++)
            {
                Visual v = (Visual)System.Windows.Media.VisualTreeHelper.GetChild(visual, i);                
                if (null != v)
                {
                    T tmp = v as T;
                    if (null != tmp)
                        return tmp;
                    else
                    {
                        T child = FindVisualChild<T>(v);
                        if (child != null)
                            return child;
                    }
                }
            }
            return default(T);
        }

        private string GetNodePath(TreeNodeInfo tni)
        {
            // Builds the path by climbing parents and prepending each index, and the top-level
            // index gets no leading comma. Example: C is child 2 of B, B is child 0 of A, and A is
            // child 1 of the root, giving ",2", then ",0,2", then "1,0,2". The root or a node
            // without a Parent gives "".
            StringBuilder sb = new StringBuilder();
            if (null == tni)
                return sb.ToString();

            TreeNodeInfo tniParent = tni.Parent;
            TreeNodeInfo tniCurrent = tni;
            while (null != tniParent)
            {
                int tmpIndex = tniParent.Children.IndexOf(tniCurrent);
                tniCurrent = tniParent;
                tniParent = tniCurrent.Parent;
                if (null == tniParent)
                    sb.Insert(0, tmpIndex.ToString());
                else
                    sb.Insert(0, string.Format(",{0}", tmpIndex));
            }

            return sb.ToString();
        }
        /// <summary>
        /// 设置tni及其子节点的选中状态
        /// checkbox分为正常、选中、半选择状态
        /// </summary>
        /// <param name="tni">TreeNodeInfo</param>
        /// <param name="updateChildren">是否更新子节点</param>
        /// <param name="updateParent">是否更新父节点</param>
        private void SetCheckState(TreeNodeInfo tni, bool updateChildren, bool updateParent)
        {
            // Brings CheckedItems into line with tni.IsChecked, then optionally pushes the state
            // down to descendants and re-derives ancestors. PropertyChanged is raised only when
            // the node is actually added or removed.
            if (null != tni)
            {
                if (true == tni.IsChecked)
                {
                    if (!_checkedItems.Contains(tni))
                    {
                        _checkedItems.Add(tni);
                        RaisePropertyChanged("CheckedItems");
                    }
                    
                }
                else
                {
                    if ( _checkedItems.Contains(tni))
                    {
                        _checkedItems.Remove(tni);
                        RaisePropertyChanged("CheckedItems");
                    }
                    
                }

                // 同步更新子节点的状态
                if (updateChildren)
                {
                    if (HasChildren(tni))
                    {
                        // A definite true or false state is copied to every child, while an
                        // indeterminate (null) state leaves the children's values as they are. The
                        // recursive call passes updateParent = false so ancestors are re-derived
                        // once by this call, not once per descendant.
                        foreach (TreeNodeInfo child in tni.Children)
                        {
                            // 更新子节点的状态
                            if (tni.IsChecked.HasValue)
                            {
                                child.IsChecked = tni.IsChecked;
                                if (false == child.IsChecked)
                                    _checkedItems.Remove(tni);
                            }
                            else
                                _checkedItems.Remove(tni);

                            SetCheckState(child, true, false);
                        }
                    }
                }

                // 更新父节点的状态
                if (updateParent)
                {
                    // Ancestors are re-derived up to, but not including, the hidden root, which
                    // never receives a check state.
                    if(null != tni.Parent && !tni.Parent.Equals(_rootNode))
                        VerifyState(tni.Parent);
                }
            }
        }

        /// <summary>
        /// Derives a node's state from its direct children: all children equal gives that value,
        /// any difference gives null (indeterminate), and no children gives false. Example: [true,
        /// true, false] keeps true at the first two children and becomes null at the third.
        /// SetCheckState then updates CheckedItems and continues climbing.
        /// </summary>
        private void VerifyState(TreeNodeInfo tni)
        {
            // 遍历所有子节点，根据子节点的状态设置该节点的状态
            bool? bChecked = null;
            if (0 == tni.Children.Count)
                bChecked = false;
            else
            {
                for (int i = 0; i < tni.Children.Count; i++)
                {
                    bool? check = tni.Children[i].IsChecked;
                    if (0 == i)
                        bChecked = check;
                    else
                    {
                        if (bChecked != check)
                        {
                            bChecked = null;
                            break;
                        }
                    }
                }
            }
            tni.IsChecked = bChecked;
            SetCheckState(tni, false, true);
        }

        /// <summary>
        /// True only for a non-null node with at least one child.
        /// </summary>
        private bool HasChildren(TreeNodeInfo tni)
        {
            bool bTmp = false;
            if (null != tni)
            {
                if (tni.Children.Count > 0)
                    bTmp = true;
            }            
            return bTmp;
        }

        /// <summary>
        /// 递归后序遍历删除tni节点以及其子节点
        /// </summary>
        /// <param name="tni">要删除的节点</param>
        private void DeleteNode(TreeNodeInfo tni)
        {
            //递归删除，保证遍历方式为：后序遍历
            int count = tni.Children.Count;
            if (count > 0)
            {
                // Children are removed from last to first, each after its own children, so
                // removing one never shifts the indexes of siblings still waiting to be visited.
                for (int i = count - 1; i >= 0; --i)
                {
                    DeleteNode(tni.Children[i]);
                }
            }
            // The node is removed from its parent's Children, but its Parent reference is kept.
            // The public DeleteNode(int) relies on that reference afterwards to re-derive the
            // parent's check state.
            tni.Parent.Children.Remove(tni);
            if (CheckedItems.Contains(tni))
            {
                CheckedItems.Remove(tni);

                RaisePropertyChanged("CheckedItems");
            }

            // 如果已经选中的节点被移除

            if(null != _currentSelected && _currentSelected.Tag.Equals(tni.Tag))
            {
                // If the removed node was selected, selection moves to its parent, unless the
                // parent is the root. Because removal is post-order, deleting A while its child A1
                // is selected moves selection to A and then to A's parent, or clears it when A is
                // top-level.
                _currentSelected = null;

                // 选中的父节点
                if (!tni.Parent.Equals(_rootNode))
                {
                    _currentSelected = tni.Parent;
                    tni.Parent.IsSelected = true;
                }
            }
        }
        #endregion

        #region public成员方法

        /// <summary>
        /// 设置在滚动过程中是否实时更新显示内容
        /// </summary>
        /// <param name="isEnabled">是否实时更新显示内容</param>
        public void SetIsDeferredScrollingEnabled(bool isEnabled)
        {
            // The ScrollViewer is only found once the template has been applied; before that this
            // call does nothing. It also hooks ScrollChanged if it is the first to find the
            // viewer.
            if (null == treeViewScrollViewer)
            {
                treeViewScrollViewer = Template.FindName(SCROLLVIEWER_NAME, this) as ScrollViewer;
                if (null != treeViewScrollViewer)
                {
                    treeViewScrollViewer.ScrollChanged += new ScrollChangedEventHandler(TreeViewScrollViewerScrollChanged);
                }
            }
            if (null != treeViewScrollViewer)
            {
                // With deferred scrolling on, the content follows the scroll thumb only after the
                // drag ends rather than continuously.
                treeViewScrollViewer.IsDeferredScrollingEnabled = isEnabled;
            }
        }

        /// <summary>
        /// 根据节点的tag获取其子节点的tags
        /// </summary>
        /// <param name="tag">节点的tag</param>
        /// <returns>子节点的tags</returns>
        public List<int> GetSubNodeTags(int tag)
        {
            // Returns the tags of direct children only, in display order. An unknown tag gives an
            // empty list, and tag 0 gives the top-level tags because the private lookup returns
            // the root.
            List<int> lstSubTags = new List<int>();
            TreeNodeInfo tni = GetNodeByTag(_rootNode, tag);
            if (null != tni)
            {
                foreach (TreeNodeInfo t in tni.Children)
                {
                    lstSubTags.Add(t.Tag);
                }
            }                        
            return lstSubTags;
        }

        /// <summary>
        /// 获取节点子节点的个数
        /// </summary>
        /// <param name="tag">节点的tag</param>
        /// <returns>子节点的个数</returns>
        public int GetSubNodesCount(int tag)
        {
            // Counts direct children only, using the same lookup as GetSubNodeTags; an unknown tag
            // gives 0 and tag 0 counts the top-level nodes.
            int count = 0;
            TreeNodeInfo tni = GetNodeByTag(_rootNode, tag);
            if (null != tni)
                count = tni.Children.Count;
            return count;
        }

        /// <summary>
        /// 设置右键菜单
        /// </summary>
        /// <param name="xamlFilePath">xaml资源文件路径</param>
        /// <param name="menuKey">右键菜单key</param>
        public void SetContextMenu(string xamlFilePath, string menuKey)
        {
            // The file is parsed as a XAML ResourceDictionary with DTD processing prohibited. Only
            // the top-level entries of the menu get this control's Click handler. Any exception
            // during loading or wiring is logged and swallowed, leaving whatever had already been
            // assigned.
            if (string.IsNullOrEmpty(xamlFilePath) || string.IsNullOrEmpty(menuKey))
                return;
            try
            {
                ResourceDictionary resDic;
                using (XmlTextReader xtr = new XmlTextReader(xamlFilePath))
                {
                    xtr.DtdProcessing = DtdProcessing.Prohibit;
                    resDic = System.Windows.Markup.XamlReader.Load(xtr) as ResourceDictionary;
                }

                // 设置右键菜单
                if (null != resDic && resDic.Contains(menuKey))
                {
                    ContextMenu contextmenu = (ContextMenu)resDic[menuKey];
                    ContextMenu = contextmenu;
                    foreach (MenuItem mi in contextmenu.Items)
                    {
                        mi.Click += new RoutedEventHandler(mi_Click);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("SetContextMenu Failed:", ex);
            }
        }

        void mi_Click(object sender, RoutedEventArgs e)
        {
            // The node comes from the base SelectedItem rather than _currentSelected, and the menu
            // item's Header text is what identifies the clicked entry to the callback.
            MenuItem mi = sender as MenuItem;
            if (null != MenuItemClick)
            {
                TreeNodeInfo tni = this.SelectedItem as TreeNodeInfo;
                if (null != tni)
                    MenuItemClick(this, tni.Tag, mi.Header.ToString());
            }
        }

        /// <summary>
        /// 载入指定模板到treeview控件上
        /// </summary>
        /// <param name="xamlFilePath">xaml中，数据模板的存放文件名字，例如“Component/HierarchicalDataTemplate.xaml”</param>
        /// <param name="templateKey">存放模板的字典key，key名字在xaml文件中定义</param>
        public void LoadItemTemplate(string xamlFilePath, string templateKey)
        {
            // Both the ButtonClickCommand and the CheckBoxClickCommand bindings go to cb_Executed,
            // which tells them apart by the clicked element's type, not by the command. The
            // bindings are only added when the template key is found. Each successful call adds
            // another pair, and the commands are captured as they are at call time.
            if (string.IsNullOrEmpty(templateKey) || string.IsNullOrEmpty(xamlFilePath))
                return;

             try
             {
                ResourceDictionary resDic;
                using (XmlTextReader xtr = new XmlTextReader(xamlFilePath))
                {
                    xtr.DtdProcessing = DtdProcessing.Prohibit;

                    resDic = System.Windows.Markup.XamlReader.Load(xtr) as ResourceDictionary;
                }
                // 设置数据模板
                if (null != resDic && resDic.Contains(templateKey))
                {
                    HierarchicalDataTemplate tmp = resDic[templateKey] as HierarchicalDataTemplate;
                    ItemTemplate = tmp;

                    CommandBinding bt = new CommandBinding();
                    bt.Command = this.ButtonClickCommand;
                    bt.CanExecute += new CanExecuteRoutedEventHandler(cb_CanExecute);
                    bt.Executed += new ExecutedRoutedEventHandler(cb_Executed);
                    CommandBindings.Add(bt);

                    CommandBinding cb = new CommandBinding();
                    cb.Command = this.CheckBoxClickCommand;
                    cb.CanExecute += new CanExecuteRoutedEventHandler(cb_CanExecute);
                    cb.Executed += new ExecutedRoutedEventHandler(cb_Executed);
                    CommandBindings.Add(cb);
                }
            }
            catch (Exception ex)
            {
                Log.Error("LoadItemTemplate Failed:", ex);
            }
        }

        /// <summary>
        /// 添加节点方法
        /// </summary>
        /// <param name="tni">要添加的节点</param>
        /// <param name="parentNodeTag">节点的父节点</param>
        /// <param name="previousNodeTag">节点的同级相邻节点</param>
        /// <returns>添加后获得的节点的Tag，失败则返回-1</returns>
        public int AddNode(TreeNodeInfo tni, int parentNodeTag, int previousNodeTag)
        {
            // Returns the new tag, or FAILED for a null node or an unknown parent. A
            // previousNodeTag naming a child of this parent inserts after it; anything else
            // appends. Example: parent children [A(3), B(5)] with previousNodeTag 3 gives [A, new,
            // B], while -1 appends.
            if (null == tni)
                return FAILED;

            TreeNodeInfo parentNode = GetNodeByTag(_rootNode, parentNodeTag);
            if (null == parentNode)
                return FAILED;

            tni.ItemHeight = this.ItemHeight;

            TreeNodeInfo previous = GetNodeByTag(_rootNode, previousNodeTag);
            if (null == previous || null == previous.Parent || !parentNode.Equals(previous.Parent))
            {
                parentNode.Children.Add(tni);
            }
            else
            {
                int index = parentNode.Children.IndexOf(previous);
                parentNode.Children.Insert(index + 1, tni);
            }

            // A node added already checked goes straight into CheckedItems, but the parent's
            // derived check state is not re-evaluated here.
            if (true == tni.IsChecked)
            {
                _checkedItems.Add(tni);
                RaisePropertyChanged("CheckedItems");
            }
            
            // Parent and Tag are assigned after the node is already in the parent's collection.
            // Tags only grow, so a deleted node's tag is not reissued until ClearNodes resets the
            // counter.
            tni.Parent = parentNode;
            tni.Tag = ++_maxTag;
            return _maxTag;
        }

        /// <summary>
        /// 删除节点方法
        /// </summary>
        /// <param name="tag">tni的Tag</param>
        public void DeleteNode(int tag)
        {
            // The public lookup rejects tag <= 0, so the hidden root can never be deleted through
            // this method.
            TreeNodeInfo tni = this.GetNodeByTag(tag);
            if ((tni != null) && (tni.Parent != null))
            {
                // Children are removed first. The parent's check state is then recalculated from
                // the siblings that remain, unless the parent is the hidden root.
                DeleteNode(tni);
                if (!tni.Parent.Equals(_rootNode))
                    VerifyState(tni.Parent);
            }
        }

        /// <summary>
        /// 修改节点方法，修改name、icon和tooltip
        /// </summary>
        /// <param name="tag">要修改的节点的Tag</param>
        /// <param name="name">name</param>
        /// <param name="iconUrl">icon</param>
        /// <param name="toolTip">tooltip</param>
        public void ModifyNode(int tag, string name, string iconUrl, string toolTip)
        {
            // Unknown tags are ignored silently. This and the other ModifyNode overloads only
            // assign the given fields.
            TreeNodeInfo tni = GetNodeByTag(_rootNode, tag);
            if (null != tni)
            {
                tni.Name = name;
                tni.IconUrl = iconUrl;
                tni.ToolTip = toolTip;
            }
        }

        /// <summary>
        /// NodeType matters to searching, because SetSearchResult compares it with the types
        /// registered through AddKeywordType to decide which matches to keep and colour.
        /// </summary>
        public void ModifyNode(int tag, string name, string iconUrl, string toolTip, int Data,int NodeType)
        {
            TreeNodeInfo tni = GetNodeByTag(_rootNode, tag);
            if (null != tni)
            {
                tni.Data = Data;
                tni.NodeType = NodeType;
                tni.Name = name;
                tni.IconUrl = iconUrl;
                tni.ToolTip = toolTip;
            }
        }
        public void ModifyNode(int tag, string name, string iconUrl, string toolTip, string memoText, int Data, int NodeType)
        {
            TreeNodeInfo tni = GetNodeByTag(_rootNode, tag);
            if (null != tni)
            {
                tni.Data = Data;
                tni.NodeType = NodeType;
                tni.Name = name;
                tni.IconUrl = iconUrl;
                tni.ToolTip = toolTip;
                tni.MemoText = memoText;
            }
        }
        public void ModifyNode(int tag, string name, string iconUrl, string toolTip, string memoText, int Data, int NodeType,string iconUrl2)
        {
            TreeNodeInfo tni = GetNodeByTag(_rootNode, tag);
            if (null != tni)
            {
                tni.Data = Data;
                tni.NodeType = NodeType;
                tni.Name = name;
                tni.IconUrl = iconUrl;
                tni.ToolTip = toolTip;
                tni.MemoText = memoText;
                tni.IconUrl2 = iconUrl2;
            }
        }
        public void ModifyNodeMemoText(int tag, string memoText)
        {
            TreeNodeInfo tni = GetNodeByTag(_rootNode, tag);
            if (null != tni)
            {
                tni.MemoText = memoText;
            }
        }
        public void ModifyNodeIconUrl2(int tag, string iconUrl2)
        {
            TreeNodeInfo tni = GetNodeByTag(_rootNode, tag);
            if (null != tni)
            {
                tni.IconUrl2 = iconUrl2;
            }
        }
        public void ModifyNodeMemoTextIconUrl2(int tag, string memoText,string iconUrl2)
        {
            TreeNodeInfo tni = GetNodeByTag(_rootNode, tag);
            if (null != tni)
            {
                tni.MemoText = memoText;
                tni.IconUrl2 = iconUrl2;
            }
        }

        /// <summary>
        /// 清空所有节点
        /// </summary>
        public void ClearNodes()
        {
            // Resetting the counter means tags start again from 1, so tags held by callers from
            // before the clear may later refer to newly added nodes. The registered keyword types
            // and _searchKeywordList are not reset.
            _maxTag = 0;
            _searchKeyword = string.Empty;
            RaisePropertyChanged("SearchKeyword");
            _sameSearchCount = 0;
            _currentSelected = null;
            _rootNode.Children.Clear();
            _lstSearchResult.Clear();
            CheckedItems.Clear();
            RaisePropertyChanged("CheckedItems");            
        }

        /// <summary>
        /// 清空所有选中的节点
        /// </summary>
        public void ClearCheck()
        {
            // Clearing from the root skips SetCheckState, so the collection is emptied directly
            // here; no PropertyChanged for CheckedItems is raised on this path.
            ClearCheck(_rootNode);
            _checkedItems.Clear();
        }

        /// <summary>
        /// 清空parent节点所有子节点的选中
        /// </summary>
        /// <param name="parent">父节点</param>
        public void ClearCheck(TreeNodeInfo parent)
        {
            SetCheck(parent, false);
            // CheckedItems follows the subtree, and the ancestors take the derived state.
            if (!parent.Equals(_rootNode))
                SetCheckState(parent, true, true);
        }

        /// <summary>
        /// 设置当前节点以及其所有子节点的checkbox状态
        /// </summary>
        /// <param name="parent">当前节点</param>
        /// <param name="isChecked">选中状态</param>
        public void SetCheck(TreeNodeInfo parent, bool isChecked)
        {            
            // Children are set before their parent, and the hidden root never gets an IsChecked
            // value. _checkedItems is not touched here. ClearCheck and AllCheck bring it up to date
            // afterwards.
            foreach (TreeNodeInfo child in parent.Children)
            {
                SetCheck(child, isChecked);
                child.IsChecked = isChecked;
            }
            if(!parent.Equals(_rootNode))
                parent.IsChecked = isChecked;
        }

        /// <summary>
        /// 全选
        /// </summary>
        public void AllCheck()
        {
            // Every node is set to true and the collection is rebuilt from scratch, which avoids
            // the per-node Contains checks of SetCheckState; no PropertyChanged for CheckedItems
            // is raised.
            AllCheck(_rootNode);
            _checkedItems.Clear();
            UpdateAllCheckStatus(_rootNode);
        }

        private void UpdateAllCheckStatus(TreeNodeInfo parent)
        {
            // Adds every non-root node in pre-order without reading IsChecked, relying on AllCheck
            // having just set them all to true.
            if (!parent.Equals(_rootNode))
                _checkedItems.Add(parent);
            foreach (TreeNodeInfo child in parent.Children)
            {
                UpdateAllCheckStatus(child);
            }
        }

        /// <summary>
        /// 同SetCheck
        /// </summary>
        /// <param name="parent">父节点</param>
        public void AllCheck(TreeNodeInfo parent)
        {
            // For a subtree, SetCheckState afterwards adds the subtree's nodes to CheckedItems and
            // re-derives the ancestors above it.
            SetCheck(parent, true);
            if (!parent.Equals(_rootNode))
                SetCheckState(parent, true, true);
        }

        public void SelectedNode(int tag)
        {
            // Selects and scrolls to the node without expanding it. Tag 0 finds the root, whose
            // empty path fails to parse, so nothing happens.
            TreeNodeInfo tni = GetNodeByTag(_rootNode, tag);
            if (null != tni)
            {
                ExpandToNode(tni, false);
            }
        }

        /// <summary>
        /// 获取tag对应的TreeNodeInfo类
        /// </summary>
        /// <param name="tag">节点的tag</param>
        /// <returns>树控件视图中的节点树结构中保存的数据</returns>
        public TreeNodeInfo GetNodeByTag(int tag)
        {
            // Hides the root (tag 0) and rejects negative tags, so callers only ever get real
            // nodes.
            if (tag <= 0)
                return null;
            return GetNodeByTag(_rootNode, tag);
        }

        /// <summary>
        /// 展开到tni
        /// </summary>
        /// <param name="tni">目标树节点</param>
        /// <param name="expandSelf">是否展开本节点</param>
        public void ExpandToNode(TreeNodeInfo tni, bool expandSelf = false)
        {
            if (null == tni)
                return;
            
            // The TreeView's own generator only holds top-level containers, so this succeeds only
            // for an already generated top-level node, which is just marked selected. Nested nodes
            // always go through the index path so that parents are expanded and containers
            // generated.
            TreeViewItem tmpItem = this.ItemContainerGenerator.ContainerFromItem(tni) as TreeViewItem;
            if (null != tmpItem)
            {
                if (null != _currentSelected && !_currentSelected.Tag.Equals(tni.Tag))
                {
                    _currentSelected.IsSelected = false;
                }
                _currentSelected = tni;
                _currentSelected.IsSelected = true;
            }
            else
            {
                try
                {
                    string nodePath = GetNodePath(tni);
                    ScrollToDesiredNode(nodePath);
                }
                catch (Exception ex)
                {
                    // A failure while walking the path is logged at Info level and swallowed,
                    // leaving the selection unchanged.
                    Log.Info("ScrollToDesiredNode failed!", ex);
                }
            }
            // expandSelf sets the model's IsExpanded after selection, whichever branch ran.
            if (expandSelf)
                tni.IsExpanded = true;
        }

        /// <summary>
        /// 展开到指定tag对应的节点
        /// </summary>
        /// <param name="tag">节点的tag</param>
        /// <param name="expandSelf">是否展开自己</param>
        public void ExpandToNode(int tag, bool expandSelf = false)
        {
            TreeNodeInfo tni = GetNodeByTag(_rootNode, tag);
            ExpandToNode(tni, expandSelf);
        }

        /// <summary>
        /// 搜索节点
        /// </summary>
        /// <param name="keyword">关键字</param>
        public void SearchNode(string keyword)
        {
            // 如果此次搜索的关键字和上次搜索的一样，则从上次查找的结果继续向下查找
            if (_searchKeyword == keyword)
            {
                // Results are recomputed on each call so that changes to the tree are picked up,
                // and _sameSearchCount is the index of the next result to visit. With 3 matches,
                // successive calls visit 0 (the new search), 1 and 2; then the index equals the
                // count and wraps back to 0.
                SetSearchResult(keyword);
                if (null != _lstSearchResult)
                {
                    if (_lstSearchResult.Count > _sameSearchCount)
                    {
                        ExpandToNode(_lstSearchResult[_sameSearchCount++], false);
                    }
                    else if (_lstSearchResult.Count == 0)
                    {
                        // _sameSearchCount不会重新置0的情况，会导致_lstSearchResult和_sameSearchCount越界
                        _sameSearchCount = 0;
                    }
                    else
                    {
                        _sameSearchCount = 0;

                        ExpandToNode(_lstSearchResult[_sameSearchCount++], false);
                    }
                }
            }
            else
            {
                // A new keyword first strips highlight keywords from the whole tree, then visits
                // and expands the first match. Later steps through the same keyword only select
                // each match without expanding it.
                ClearDescendentNodeKeyword(_rootNode);
                _sameSearchCount = 0;
                SetSearchResult(keyword);

                if (null != _lstSearchResult)
                {
                    // 如果搜索结果集不为空，则展开搜索结果集中的第一个节点
                    if (_lstSearchResult.Count > 0)
                    {
                        ExpandToNode(_lstSearchResult[_sameSearchCount], false);
                        _lstSearchResult[_sameSearchCount].IsExpanded = true;
                        _sameSearchCount++;
                    }
                }

                _searchKeyword = keyword;
                RaisePropertyChanged("SearchKeyword");
            }
        }

        /// <summary>
        /// 搜索多关键字接口
        /// </summary>
        /// <param name="keywordList">keyword list</param>
        public void SearchNode(List<string> keywordList)
        {
            // 如果此次搜索的关键字和上次搜索的一样，则从上次查找的结果继续向下查找
            if (isStrListEqual(_searchKeywordList, keywordList))
            {
                // Same stepping rule as the single-keyword form. Here "same" means isStrListEqual
                // holds, so the order of keywords does not matter.
                SetSearchResult(keywordList);
                if (null != _lstSearchResult)
                {
                    if (_lstSearchResult.Count > _sameSearchCount)
                    {
                        ExpandToNode(_lstSearchResult[_sameSearchCount++], false);
                    }
                    else if (_lstSearchResult.Count == 0)
                    {
                        _sameSearchCount = 0;
                    }
                    else
                    {
                        _sameSearchCount = 0;
                        ExpandToNode(_lstSearchResult[_sameSearchCount++], false);
                    }
                }
            }
            else
            {
                ClearDescendentNodeKeyword(_rootNode);
                _sameSearchCount = 0;
                SetSearchResult(keywordList);

                if (null != _lstSearchResult)
                {
                    // 如果搜索结果集不为空，则展开搜索结果集中的第一个节点
                    if (_lstSearchResult.Count > 0)
                    {
                        ExpandToNode(_lstSearchResult[_sameSearchCount], false);
                        _lstSearchResult[_sameSearchCount].IsExpanded = true;
                        _sameSearchCount++;
                    }
                }

                // The caller's list is kept by reference, see SearchKeywordList.
                _searchKeywordList = keywordList;
                RaisePropertyChanged("SearchKeywordList");
            }
        }

        /// <summary>
        /// 判断两个字符串列表是否相等
        /// </summary>
        public static bool isStrListEqual(List<string> list1, List<string> list2)
        {
            bool _ret = false;
            // Compares length plus the distinct sets of values in both directions, ignoring order.
            // As a result ["a","a","b"] and ["a","b","b"] count as equal. Either list being null
            // makes the Count access throw.
            if (list1.Count == list2.Count 
                && (list1).Except(list2).Count() == 0
                && (list2).Except(list1).Count() == 0)
                _ret = true;
            return _ret;
        }
        /// <summary>
        /// 查找当前鼠标所在列表项子控件列表
        /// </summary>
        /// <param name="lstNames">列表项中要指定状态的子控件的Name列表</param>
        /// <returns>子控件列表</returns>
        private List<Button> FindButtons(List<string> lstNames)
        {
            // Returns null (and logs) when no names are given or no item is under the mouse. When
            // the header part is not found, it returns an empty list.
            if (null == lstNames || lstNames.Count == 0)
            {
                Log.Error("FindButtons Failed: lstNames(Empty)");
                return null;
            }

            if (null == _nodeMouseOver)
            {
                Log.Error("FindButtons Failed: TreeViewItem(null)");
                return null;
            }

            List<Button> lstButtons = new List<Button>();
            
            ContentPresenter cp = _nodeMouseOver.Template.FindName(NODE_HEADER_NAME, _nodeMouseOver) as ContentPresenter;
            if (null != cp)
            {
                foreach (string name in lstNames)
                {
                    if (string.IsNullOrEmpty(name))
                        continue;
                    // Buttons are found by their x:Name inside the header's data template
                    // instance, so the names must match those in the loaded item template.
                    Button btn = cp.ContentTemplate.FindName(name, cp) as Button;
                    if (null != btn)
                        lstButtons.Add(btn);
                }
            }

            return lstButtons;
        }

        /// <summary>
        /// 设置列表相关子控件的可见性
        /// </summary>
        /// <param name="lstNames">列表项子控件列表</param>
        /// <param name="isShow">是否显示</param>
        public void SetButtonsVisibility(List<string> lstNames, bool isShow)
        {
            // Only affects the item currently under the mouse. Hiding uses Collapsed, so the
            // buttons also give up their layout space.
            List<Button> lstButtons = FindButtons(lstNames);
            if (null == lstButtons || lstButtons.Count == 0)
            {
                Log.Error("SetButtonsVisibility Failed: lstButtons(Empty)");
                return;
            }

            if (isShow)
            {
                foreach (Button btn in lstButtons)
                {
                    btn.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                foreach (Button btn in lstButtons)
                {
                    btn.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        public bool GetRelatedTags(int Tag,ref int parentTag, ref int prevTag, ref int nextTag)
        {
            bool success = false;
            // All three outputs are reset first, so each one not found stays INVALID_TAG. The
            // method returns false only when Tag names no node (including tag <= 0).
            parentTag = INVALID_TAG;
            prevTag = INVALID_TAG;
            nextTag = INVALID_TAG;

            TreeNodeInfo tni = this.GetNodeByTag(Tag);
            if (null != tni)
            {
                TreeNodeInfo parentNode = tni.Parent;
                if (!parentNode.Equals(_rootNode))
                    parentTag = tni.Parent.Tag;

                TreeNodeInfo prevNode = null;
                bool findCurrentTag = false;
                // Single pass over the siblings: the node seen just before the match becomes prev,
                // and the first one after it becomes next. Example: siblings [3, 5, 8] with Tag 5
                // give prev 3 and next 8; with Tag 3 they give prev -1 and next 5.
                foreach (TreeNodeInfo child in parentNode.Children)
                {
                    if (findCurrentTag)
                    {
                        nextTag = child.Tag;
                        break;
                    }
                    else
                    {
                        if (child.Tag == Tag)
                        {
                            if (null != prevNode)
                            {
                                prevTag = prevNode.Tag;
                            }
                            findCurrentTag = true;
                        }
                        else
                        {
                            prevNode = child;
                        }
                    }
                }
                success = true;
            }
            return success;
        }

        public void AddKeywordType(int type, System.Windows.Media.Color color)
        {
            // Entries are appended without a duplicate check, and SetSearchResult uses the first
            // entry whose type matches.
            _typeColorList.Add(new KeywordTypeColor(type, color));
        }

        public void AddKeywordType(int type)
        {
            AddKeywordType(type, Colors.Red);
        }

        public void ClearKeywordType()
        {
            // Clears the type list and every node's keywords, but not the current result list or
            // the KeywordColor already set on nodes.
            _typeColorList.Clear();
            foreach (TreeNodeInfo child in _rootNode.Children)
            {
                ClearDescendentNodeKeyword(child);
            }
        }

        private void SetDescendentNodeKeyword(TreeNodeInfo node, ObservableCollection<string> keyWordList)
        {
            // Appends the keywords to every descendant of node, not to node itself, with each
            // child's subtree handled before the child.
            foreach (TreeNodeInfo child in node.Children)
            {
                SetDescendentNodeKeyword(child, keyWordList);
                foreach(string keyWord in keyWordList)
                    child.KeywordList.Add(keyWord);
            }
        }

        private void ClearDescendentNodeKeyword(TreeNodeInfo node)
        {
            foreach (TreeNodeInfo child in node.Children)
            {
                ClearDescendentNodeKeyword(child);
            }
            // Assigns a fresh collection instead of clearing the existing one. The root is
            // skipped, so only real nodes are touched.
            if (!node.Equals(_rootNode))
                node.KeywordList = new ObservableCollection<string>();
        }
        #endregion

        #region event registration

        private void cb_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Both template commands land here. The node that owns the clicked element becomes the
            // selection before the click is dispatched.
            TreeNodeInfo tni = FindParentNodeInfo(e);
            if (null == tni)
                return;

            if (null != _currentSelected && !_currentSelected.Tag.Equals(tni.Tag))
            {
                _currentSelected.IsSelected = false;
            }
            _currentSelected = tni;
            tni.IsSelected = true;

            // A Button reports its Name through ButtonClick. A CheckBox first propagates the
            // node's IsChecked down and up through SetCheckState, then reports through
            // CheckBoxClick.
            if (e.OriginalSource is Button)
            {
                Button btn = e.OriginalSource as Button;
                if (null != ButtonClick)
                {
                    ButtonClick(this, tni.Tag, btn.Name);
                }
            }
            else if (e.OriginalSource is CheckBox)
            {
                SetCheckState(tni, true, true);
                CheckBox cb = e.OriginalSource as CheckBox;

                if (null != CheckBoxClick)
                    CheckBoxClick(this, tni.Tag, cb.Name);
            }
        }

        private void cb_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Both commands are always executable, so templated buttons and check boxes are never
            // disabled by command state.
            e.CanExecute = true;
        }

        private void TreeView_MouseEnter(object sender, MouseEventArgs e)
        {
            if(null != ControlEnter)
            {
                ControlEnter();
            }
        }

        private void TreeView_MouseLeave(object sender, MouseEventArgs e)
        {
            if(null != ControlLeave)
            {
                ControlLeave();
            }
            // Leaving the control is also forwarded to the drag controller.
            _treeViewDragCtrl.OnMouseLeave(sender, e);
        }

        private void TreeView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem tmpParentItem = (e.OriginalSource as DependencyObject).VisualUpwardSearch<TreeViewItem>() as TreeViewItem;
            // The drag controller is notified before the item check, so it also sees presses on
            // empty areas of the tree.
            _treeViewDragCtrl.OnMouseDown(sender, e);

            if (null == tmpParentItem)
                return;

            TreeNodeInfo tni = tmpParentItem.Header as TreeNodeInfo;
            if (null == tni)
                return;

            if (null != _currentSelected && !_currentSelected.Tag.Equals(tni.Tag))
            {
                _currentSelected.IsSelected = false;
            }
            _currentSelected = tni;
            tni.IsSelected = true;

            // A press landing directly on a StackPanel toggles each CheckBox among its direct
            // children: checked or indeterminate becomes unchecked, and unchecked becomes checked.
            // Check propagation and CheckBoxClick follow, and the click callbacks below are
            // skipped.
            if (e.OriginalSource is StackPanel)
            {
                StackPanel sp = e.OriginalSource as StackPanel;
                foreach (UIElement child in sp.Children)
                {
                    if (child is CheckBox)
                    {
                        CheckBox cb = child as CheckBox;
                        if (true == cb.IsChecked || null == cb.IsChecked)
                        {
                            cb.IsChecked = false;
                        }
                        else
                        {
                            cb.IsChecked = true;
                        }
                        SetCheckState(tni, true, true);

                        if (null != CheckBoxClick)
                            CheckBoxClick(this, tni.Tag, cb.Name);
                    }
                }
            }
            else
            {
                // ItemLeftDown also fires for the first press of a double-click.
                // ItemLeftDoubleClick fires only when ClickCount is exactly 2, so a third rapid
                // press raises no callback.
                if (1 == e.ClickCount)
                {
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        if (null != ItemLeftDown)
                        {
                            ItemLeftDown(this, tni.Tag);
                        }
                    }
                    else if (e.RightButton == MouseButtonState.Pressed)
                    {
                        if (null != ItemRightDown)
                        {
                            ItemRightDown(this, tni.Tag);
                        }
                    }
                }
                else
                {
                    if (e.LeftButton == MouseButtonState.Pressed && 2 == e.ClickCount)
                    {
                        if (null != ItemLeftDoubleClick)
                        {
                            ItemLeftDoubleClick(this, tni.Tag);
                        }
                    }
                }
            }
        }

        private void TreeView_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse movement only drives the drag controller.
            _treeViewDragCtrl.OnMouseMove(sender, e);
        }

        private void TreeView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _treeViewDragCtrl.OnMouseUp(sender, e);
        }

        private void TreeView_Selected(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = e.OriginalSource as TreeViewItem;
            if (null != item)
            {
                // _currentSelected decides the selection: if a different item becomes selected by
                // other means, such as keyboard navigation, the change is reverted. When no node
                // is tracked yet, nothing is reverted.
                TreeNodeInfo tni = item.Header as TreeNodeInfo;
                if (null != _currentSelected && null != tni)
                {
                    if (!_currentSelected.Tag.Equals(tni.Tag))
                    {
                        tni.IsSelected = false;
                        _currentSelected.IsSelected = true;
                    }
                    else
                    {
                        // When the tracked node itself is selected, it is brought into view and
                        // layout is forced so the scroll position settles immediately.
                        item.BringIntoView();
                        this.UpdateLayout();
                    }
                }
            }
        }

        private void TreeViewItem_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            if (null == treeViewScrollViewer)
            {
                treeViewScrollViewer = Template.FindName(SCROLLVIEWER_NAME, this) as ScrollViewer;
                if (null != treeViewScrollViewer)
                {
                    treeViewScrollViewer.ScrollChanged += new ScrollChangedEventHandler(TreeViewScrollViewerScrollChanged);
                }
            }
            
            // The current horizontal offset is saved so that ScrollChanged can restore it,
            // limiting the scroll caused by bringing the item into view to the vertical direction.
            treeViewResetHorizScroll = true;
            treeViewHorizScrollPos = treeViewScrollViewer.HorizontalOffset;
        }

        private void TreeViewScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Restores the saved offset once, and the flag is then cleared. The ScrollChanged that
            // the restore itself raises therefore finds the flag false and does not loop.
            if (treeViewResetHorizScroll)
            {
                treeViewScrollViewer.ScrollToHorizontalOffset(treeViewHorizScrollPos);
            }
            treeViewResetHorizScroll = false;
        }

        private void TreeView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Forwarding the tunnelling event lets the drag controller see movement before any
            // element inside the tree can mark the bubbling event handled.
            TreeView_MouseMove(sender, e);
        }

        private void Expander_Checked(object sender, RoutedEventArgs e)
        {
            TreeNodeInfo tmpTni = FindParentNodeInfo(e);
            if (null != tmpTni)
            {
                // Only notifies the callback; unlike collapsing, the model's IsExpanded is not
                // written here.
                if (null != NodeExpand)
                {
                    NodeExpand(this, tmpTni.Tag);
                }
            }
        }

        private void Expander_Unchecked(object sender, RoutedEventArgs e)
        {
            TreeNodeInfo tmpTni = FindParentNodeInfo(e);
            if (null != tmpTni)
            {
                // The model is marked collapsed before NodeCollapse runs, so the callback sees the
                // updated state.
                tmpTni.IsExpanded = false;
                if (null != NodeCollapse)
                {
                    NodeCollapse(this, tmpTni.Tag);
                }
            }
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            TreeViewItem tmpParentItem = (e.OriginalSource as DependencyObject).VisualUpwardSearch<TreeViewItem>() as TreeViewItem;
            if (null == tmpParentItem)
                return;

            // Recorded before the header check, so FindButtons can target this item even when its
            // header is not a TreeNodeInfo.
            _nodeMouseOver = tmpParentItem;

            TreeNodeInfo tni = tmpParentItem.Header as TreeNodeInfo;
            if (null == tni)
                return;

            if (null != ItemMouseEnter)
            {
                ItemMouseEnter(this, tni.Tag);
            }
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            TreeViewItem tmpParentItem = (e.OriginalSource as DependencyObject).VisualUpwardSearch<TreeViewItem>() as TreeViewItem;
            if (null == tmpParentItem)
                return;

            TreeNodeInfo tni = tmpParentItem.Header as TreeNodeInfo;
            if (null == tni)
                return;

            if (null != ItemMouseLeave)
            {
                ItemMouseLeave(this, tni.Tag);
            }
            _nodeMouseOver = null;
        }

        private void TreeView_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem tmpParentItem = (e.OriginalSource as DependencyObject).VisualUpwardSearch<TreeViewItem>() as TreeViewItem;
            if (null == tmpParentItem)
            {
                // Right-clicking empty space removes the context menu entirely, so SetContextMenu
                // must be called again to bring it back.
                ContextMenu = null;
            }
        }
        #endregion

        protected override DependencyObject GetContainerForItemOverride()
        {            
            // Top-level containers are plain TreeViewItems; nested levels are generated by each
            // TreeViewItem.
            return new TreeViewItem();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // The base preparation assigns the data item to the container, which the handlers read
            // back through Header.
            base.PrepareContainerForItemOverride(element, item);
        }
    }
}
