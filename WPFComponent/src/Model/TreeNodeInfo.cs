/*
 * Holds the data for one tree node: display text, tooltip, icons, selection, expansion,
 * three-state check, a keyword list and color, and a memo, linked to a parent and a child
 * collection. Most setters raise PropertyChanged through the inherited RaisePropertyChanged, so
 * bound views refresh. Data, IconColor, Tag, Parent and Children are plain fields that notify
 * nothing. Parent and Children are independent references, so building a tree means adding the
 * child to Children and setting its Parent yourself.
 */
using System.Collections.ObjectModel;
using WPFComponent;
using System.Windows.Media;

namespace WPFComponent.Model
{
    /// <summary>
    /// 树节点数据
    /// </summary>
    public class TreeNodeInfo : NotificationObject
    {
        #region 字段

        /// <summary>
        /// Text fields start empty except ToolTip, which starts null. The integer fields Data,
        /// NodeType, NodeStatus and Tag start at -1, and ItemHeight starts at 30.
        /// </summary>
        private string _name = string.Empty;
        private string _toolTip = null;
        private int _data = -1;
        private bool _isSelected = false;
        private int _nodeType = -1;
        private int _nodeStatus = -1;
        private string _iconUrl = string.Empty;
        private string _iconUrl2 = string.Empty;
        /// <summary>
        /// IconColor defaults to the shared, frozen Brushes.Red instance. KeywordColor below gets a
        /// new brush per node, so only KeywordColor's default can be modified in place.
        /// </summary>
        private Brush _iconColor = Brushes.Red;
        private bool _isExpanded = false;
        private bool? _isChecked = false;
        private double _itemHeight = 30;
        private int _tag = -1;
        private ObservableCollection<string> _keywordList = new ObservableCollection<string>();
        private Brush _keywordColor = new SolidColorBrush(Colors.Red);
        private string _memoText = string.Empty;
        private TreeNodeInfo _parent = null;
        private ObservableCollection<TreeNodeInfo> _children;

        #endregion

        #region 属性

        /// <summary>
        /// 节点名称
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                // Property names are passed as literal strings, so renaming a property requires
                // updating the matching string or bound views stop refreshing.
                RaisePropertyChanged("Name");
            }
        }
        /// <summary>
        /// 节点提示
        /// </summary>
        public string ToolTip
        {
            get
            {
                return _toolTip;
            }
            set
            {
                // Empty and null both collapse to null, so a binding sees null rather than an
                // empty string; for example, setting "" and then reading gives null.
                if (string.IsNullOrEmpty(value))
                {
                    _toolTip = null;
                }
                else
                {
                    _toolTip = value;
                }
                RaisePropertyChanged("ToolTip");
            }

        }
        /// <summary>
        /// 节点数据
        /// </summary>
        public int Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }
        /// <summary>
        /// 节点被选择
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }

        }
        /// <summary>
        /// 节点类型
        /// </summary>
        public int NodeType
        {
            get
            {
                return _nodeType;
            }

            set
            {
                _nodeType = value;
                RaisePropertyChanged("NodeType");
            }
        }
        /// <summary>
        /// 节点状态
        /// </summary>
        public int NodeStatus
        {
            get
            {
                return _nodeStatus;
            }

            set
            {
                _nodeStatus = value;
                RaisePropertyChanged("NodeStatus");
            }
        }
        /// <summary>
        /// 节点图片地址
        /// </summary>
        public string IconUrl
        {
            get
            {
                return _iconUrl;
            }

            set
            {
                _iconUrl = value;
                RaisePropertyChanged("IconUrl");
            }
        }
        /// <summary>
        /// 抓拍图片图片地址
        /// </summary>
        public string IconUrl2
        {
            get
            {
                return _iconUrl2;
            }

            set
            {
                _iconUrl2 = value;
                RaisePropertyChanged("IconUrl2");
            }
        }
        /// <summary>
        /// 节点颜色
        /// </summary>
        public Brush IconColor
        {
            get
            {
                return _iconColor;
            }

            set
            {
                _iconColor = value;
            }
        }
        /// <summary>
        /// 节点展开
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }

            set
            {
                // Only a real change is stored and announced, so setting IsExpanded to its current
                // value raises nothing. Every other notifying setter here raises even when the
                // value is unchanged.
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    RaisePropertyChanged("IsExpanded");
                }
            }
        }

        /// <summary>
        /// 节点被选中
        /// </summary>
        public bool? IsChecked
        {
            get
            {
                return _isChecked;
            }

            // bool? gives a third, null state besides true and false. The value is stored as given
            // and is not propagated to Parent or Children.
            set
            {
                _isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }
        /// <summary>
        /// 节点高度
        /// </summary>
        public double ItemHeight
        {
            get
            {
                return _itemHeight;
            }

            set
            {
                _itemHeight = value;
                RaisePropertyChanged("ItemHeight");
            }
        }
        /// <summary>
        /// 节点标示
        /// </summary>
        public int Tag
        {
            get
            {
                return _tag;
            }

            set
            {
                _tag = value;
            }
        }
        /// <summary>
        /// 包含关键字
        /// </summary>
        public ObservableCollection<string> KeywordList
        {
            get
            {
                return _keywordList;
            }

            // Replacing the list raises a notification for the property. Adding or removing
            // keywords on the existing list is reported only by the collection's own
            // CollectionChanged event.
            set
            {
                _keywordList = value;
                RaisePropertyChanged("KeywordList");
            }
        }
        /// <summary>
        /// 关键字颜色
        /// </summary>
        public Brush KeywordColor
        {
            get
            {
                return _keywordColor;
            }

            set
            {
                _keywordColor = value;
                RaisePropertyChanged("KeywordColor");
            }
        }
        /// <summary>
        /// 备注字符
        /// </summary>
        public string MemoText
        {
            get
            {
                return _memoText;
            }

            set
            {
                _memoText = value;
                RaisePropertyChanged("MemoText");
            }
        }
        /// <summary>
        /// 父节点
        /// </summary>
        public TreeNodeInfo Parent
        {
            get
            {
                return _parent;
            }

            set
            {
                _parent = value;
            }
        }
        /// <summary>
        /// 子节点
        /// </summary>
        public ObservableCollection<TreeNodeInfo> Children
        {
            get
            {
                return _children;
            }

            // Replacing Children raises no notification, so views bound to the old collection keep
            // showing it. Changing its contents is reported by the collection itself.
            set
            {
                _children = value;
            }
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// _isChecked is already false from its initializer. Every node starts with an empty child
        /// collection, so Children is non-null unless a caller later sets it to null.
        /// </summary>
        public TreeNodeInfo()
        {
            _isChecked = false;
            _children = new ObservableCollection<TreeNodeInfo>();
        }
        #endregion
    }
}
