/*
 * A drop-down control that hosts a tree view (internalTV) with checkable nodes and shows the
 * checked nodes as one string joined by a separator. Node operations such as add, delete, expand
 * and lookup are passed straight to the inner tree. When a checkbox is clicked, OnCheckBoxClick
 * rebuilds TreeViewChkItemsStr from TreeViewChkItems and then raises the bubbling CheckItemsClick
 * routed event. Only the parameterless constructor hooks checkbox clicks. The other constructor
 * hooks left mouse presses on items and sets the separator instead.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using WPFComponent.Common;
using WPFComponent.Model;
using System.Windows.Controls.Primitives;

namespace WPFComponent
{
    /// <summary>
    /// TreeViewComboBox.xaml 的交互逻辑
    /// </summary>
    public partial class TreeViewComboBox
    {
        public TreeViewComboBox()
        {
            InitializeComponent();

            GlobalInfo.SetGlobalFontFamily(this);
            GlobalInfo.SetGlobalFontFamily(this.internalTV);

            // Hooking this delegate is what keeps TreeViewChkItemsStr in step with checkbox
            // clicks. This constructor keeps the default ";" separator.
            this.internalTV.CheckBoxClick = new CheckBoxClickHandler(OnCheckBoxClick);
            this.internalTV.LoadItemTemplate("Themes.xaml", "ItemTemplate3");
            // The property is set to the object the tree returns as CheckedItems, so reads follow
            // the tree's checked state. This also replaces the dependency property's default
            // collection.
            this.TreeViewChkItems = this.internalTV.CheckedItems;
        }

        public TreeViewComboBox(TreeViewMouseEventHandler itemLeftDown, string separator, string treeViewTemplate)
        {
            InitializeComponent();
            GlobalInfo.SetGlobalFontFamily(this);
            GlobalInfo.SetGlobalFontFamily(this.internalTV);

            // Set before any checking happens, because AllCheck and OnCheckBoxClick read it when
            // they join names.
            this._separator = separator;
            this.internalTV.ItemLeftDown = itemLeftDown;
            this.internalTV.LoadItemTemplate("Themes.xaml", treeViewTemplate);
            this.TreeViewChkItems = this.internalTV.CheckedItems;
        }

        #region public属性
        public ItemCollection CandidateItems
        {
            get
            {
                return this.internalTV.Items;
            }
        }

        /// <summary>
        /// 检查了的Collection,数据集
        /// </summary>
        public ObservableCollection<TreeNodeInfo> TreeViewChkItems
        {
            get { return (ObservableCollection<TreeNodeInfo>)GetValue(TreeViewChkItemsProperty); }
            set { SetValue(TreeViewChkItemsProperty, value); }
        }


        /// <summary>
        /// 检查了的Collection,字符串表示
        /// </summary>
        public string TreeViewChkItemsStr
        {
            get { return (String)GetValue(TreeViewChkItemsStrProperty); }
            set
            {
                // An empty string is stored as null. After ClearCheck the property therefore holds
                // null, not the registered default String.Empty.
                string val = value;
                if (String.IsNullOrEmpty(value))
                {
                    val = null;
                }

                SetValue(TreeViewChkItemsStrProperty, val);
            }
        }

        /// <summary>
        /// 选中的标签,可为-1
        /// </summary>
        public int SelectedTag
        {
            get
            {
                // Stays -1 when nothing is selected or when the selected value is not a
                // TreeNodeInfo.
                int tag = -1;
                TreeNodeInfo tniSel = this.internalTV.SelectedValue as TreeNodeInfo;
                if (tniSel != null)
                {
                    tag = tniSel.Tag;
                }

                return tag;
            }
        }

        /// <summary>
        /// 弹出区域的最大高度
        /// </summary>
        public double PopupMaxHeight
        {
            get { return (double)GetValue(PopupMaxHeightProperty); }
            set { SetValue(PopupMaxHeightProperty, value); }
        }


        #endregion public属性



        public int AddNode(TreeNodeInfo tni, int parentNodeTag, int prevNodeTag)
        {
            return this.internalTV.AddNode(tni, parentNodeTag, prevNodeTag);
        }
        public void ClearNodes()
        {
            // The checks and the shown text are cleared first, so TreeViewChkItemsStr does not
            // keep names of nodes that are about to be removed.
            this.ClearCheck();
            this.internalTV.ClearNodes();
        }
        public void DeleteNode(int tag)
        {
            this.internalTV.DeleteNode(tag);
        }
        public void ExpandNode(int Tag)
        {
            this.internalTV.ExpandToNode(Tag, true);
        }
        public void ClearCheck()
        {
            this.internalTV.ClearCheck();
            this.TreeViewChkItemsStr = String.Empty;
        }
        /// <summary>
        /// 全部选中
        /// </summary>
        public void AllCheck()
        {
            this.internalTV.AllCheck();
            string data = String.Empty;
            // For example, with checked names A, B, C and ";" this builds "A;B;C". A separator is
            // only added once data is non-empty, so leading empty names add no separator, unlike
            // String.Join in OnCheckBoxClick.
            foreach (TreeNodeInfo item in this.TreeViewChkItems)
            {
                if (!String.IsNullOrEmpty(data))
                {
                    data += this._separator;
                }
                data += item.Name;
            }

            this.TreeViewChkItemsStr = data;
        }
        public int GetSubNodesCount(int tag)
        {
            return this.internalTV.GetSubNodesCount(tag);
        }

        public TreeNodeInfo GetParent(int tag)
        {
            TreeNodeInfo parent = null;
            // The ref values start at 0, and a parentTag of 0 is treated as "no parent", so the
            // method then returns null.
            int parentTag = 0;
            int firstChild = 0;
            int nextSibling = 0;
            this.internalTV.GetRelatedTags(tag, ref parentTag, ref firstChild, ref nextSibling);
            if (parentTag != 0)
            {
                parent = this.GetNodeByTag(parentTag);
            }

            return parent;
        }
        public TreeNodeInfo GetNodeByTag(int tag)
        {
            return this.internalTV.GetNodeByTag(tag);
        }

        public event CheckItemsClickDelegate CheckItemsClick
        {
            //add the event handler to the event
            add
            {
                // Handlers are stored through the routed-event system. Because the event bubbles,
                // ancestors of this control can also handle it.
                base.AddHandler(CheckItemsClickEvent, value);
            }
            //remove the event handler
            remove
            {
                base.RemoveHandler(CheckItemsClickEvent, value);
            }

        }

        #region private methods
        /// <summary>
        /// The shown text is rebuilt from the checked items first. The raised args carry only this
        /// control as Source; the clicked tag and name are not passed on, so handlers must read
        /// TreeViewChkItems.
        /// </summary>
        private void OnCheckBoxClick(object sender, int tag, string chkName)
        {
            // For example, names "A" and "B" with ";" give "A;B". No checked items give an empty
            // string, which the setter stores as null.
            this.TreeViewChkItemsStr = String.Join(this._separator, this.TreeViewChkItems.Select(item => item.Name));

            RoutedEventArgs eventArgs = new RoutedEventArgs();
            eventArgs.RoutedEvent = CheckItemsClickEvent;
            eventArgs.Source = this;

            this.RaiseEvent(eventArgs);
        }
        #endregion private methods

        #region private events
        private void Popup_Opened(object sender, EventArgs e)
        {
            // Moves keyboard focus to this control each time the popup opens.
            this.Focus();
        }
        #endregion

        #region 依赖属性
        /// <summary>
        /// The default collection is one instance shared by every control that keeps the default.
        /// Both constructors replace it with the tree's collection.
        /// </summary>
        public static readonly DependencyProperty TreeViewChkItemsProperty =
                           DependencyProperty.Register("TreeViewChkItems", typeof(ObservableCollection<TreeNodeInfo>),
                           typeof(TreeViewComboBox), new PropertyMetadata(new ObservableCollection<TreeNodeInfo>()));
        public static readonly DependencyProperty TreeViewChkItemsStrProperty =
                           DependencyProperty.Register("TreeViewChkItemsStr", typeof(String),
                           typeof(TreeViewComboBox),  //owner
                           new PropertyMetadata(String.Empty));
        /// <summary>
        /// The popup's height limit defaults to 100 device-independent units.
        /// </summary>
        public static readonly DependencyProperty PopupMaxHeightProperty =
                           DependencyProperty.Register("PopupMaxHeight", typeof(double),
                           typeof(TreeViewComboBox),
                           new PropertyMetadata(100.0));

        //定义了一个自定义的路由事件
        private static RoutedEvent CheckItemsClickEvent =
                    EventManager.RegisterRoutedEvent("CheckItemsClick", RoutingStrategy.Bubble,
                            typeof(CheckItemsClickDelegate), typeof(TreeViewComboBox));

        #endregion 依赖属性
        private TreeNodeInfo _internalRoot = new TreeNodeInfo();
        /// <summary>
        /// The default joiner for checked names. The three-argument constructor overwrites it.
        /// </summary>
        private string _separator = ";";
    }
}
