/*
 * Shows a list of captured-picture entries (CapturePicInfo) kept in a private ObservableCollection
 * that the constructor makes the control's ItemsSource, so AddItem, DeleteItem and Clear change
 * what is displayed directly. Six Brush dependency properties hold the normal, hover and selected
 * colours for item backgrounds and borders. A mouse press on an item is resolved to its
 * CapturePicInfo, and its PicId is passed to the single-delegate callback assigned for left click,
 * left double click or right click. Entering and leaving the control call parameterless callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using WPFComponent.Extension;
using WPFComponent.Common;
using System.ComponentModel;
using WPFComponent.Model;

namespace WPFComponent
{
    /// <summary>
    /// 带采集图片的ListBox
    /// </summary>
    public partial class ListBox : System.Windows.Controls.ListBox
    {
        /// <summary>
        /// Background defaults are white when normal, transparent on hover and a light cream when
        /// selected.
        /// </summary>
        public static readonly DependencyProperty ItemNormalColorProperty =
            DependencyProperty.Register("ItemNormalColor", typeof(Brush), typeof(ListBox),
            new PropertyMetadata(Brushes.White));

        public static readonly DependencyProperty ItemHoverColorProperty =
            DependencyProperty.Register("ItemHoverColor", typeof(Brush), typeof(ListBox),
            new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty ItemSelectedColorProperty =
            DependencyProperty.Register("ItemSelectedColor", typeof(Brush), typeof(ListBox),
            new PropertyMetadata(new SolidColorBrush(Color.FromRgb(253, 248, 228))));

        /// <summary>
        /// Border defaults are transparent when normal and on hover, and a tan border when
        /// selected.
        /// </summary>
        public static readonly DependencyProperty ItemBorderNormalColorProperty =
            DependencyProperty.Register("ItemBorderNormalColor", typeof(Brush), typeof(ListBox),
            new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty ItemBorderHoverColorProperty =
            DependencyProperty.Register("ItemBorderHoverColor", typeof(Brush), typeof(ListBox),
            new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty ItemBorderSelectedColorProperty =
            DependencyProperty.Register("ItemBorderSelectedColor", typeof(Brush), typeof(ListBox),
            new PropertyMetadata(new SolidColorBrush(Color.FromRgb(219, 192, 149))));

        /// <summary>
        /// Backing list for the displayed items; the newest entry sits at index 0 because AddItem
        /// inserts at the front.
        /// </summary>
        private ObservableCollection<CapturePicInfo> _itemSource = new ObservableCollection<CapturePicInfo>();
        //鼠标左键点击
        private ListBoxMouseEventHandler _itemLeftDown = null;
        //鼠标左键双击
        private ListBoxMouseEventHandler _itemLeftDoubleClick = null;
        //右击
        private ListBoxMouseEventHandler _itemRightDown = null;
        //鼠标进入控件
        private Action _controlEnter = null;
        /// <summary>
        /// Invoked by Bd_MouseLeave, paired with _controlEnter invoked by Bd_MouseEnter.
        /// </summary>
        private Action _controlLeave = null;

        public ListBox()
        {
            this.InitializeComponent();
            // Binding ItemsSource here is what lets the public methods work through _itemSource;
            // if outside code replaces ItemsSource, those methods still change the private
            // collection, but it is no longer shown.
            this.ItemsSource = _itemSource;
        }

        #region 自定义事件属性

        /// <summary>
        /// item背景图——般状态
        /// </summary>
        [Category("Item")]
        public Brush ItemNormalColor
        {
            get { return (Brush)GetValue(ItemNormalColorProperty); }
            set { this.SetValue(ItemNormalColorProperty, value); }
        }
        /// <summary>
        /// item背景图——hover状态
        /// </summary>
        [Category("Item")]
        public Brush ItemHoverColor
        {
            get { return (Brush)GetValue(ItemHoverColorProperty); }
            set { this.SetValue(ItemHoverColorProperty, value); }
        }
        /// <summary>
        /// item背景图——选中状态
        /// </summary>
        [Category("Item")]
        public Brush ItemSelectedColor
        {
            get { return (Brush)GetValue(ItemSelectedColorProperty); }
            set { this.SetValue(ItemSelectedColorProperty, value); }
        }

        /// <summary>
        /// itemBorder——般状态
        /// </summary>
        [Category("ItemBorder")]
        public Brush ItemBorderNormalColor
        {
            get { return (Brush)GetValue(ItemBorderNormalColorProperty); }
            set { this.SetValue(ItemBorderNormalColorProperty, value); }
        }
        /// <summary>
        /// itemBorder——hover状态
        /// </summary>
        [Category("ItemBorder")]
        public Brush ItemBorderHoverColor
        {
            get { return (Brush)GetValue(ItemBorderHoverColorProperty); }
            set { this.SetValue(ItemBorderHoverColorProperty, value); }
        }
        /// <summary>
        /// itemBorder——选中状态
        /// </summary>
        [Category("ItemBorder")]
        public Brush ItemBorderSelectedColor
        {
            get { return (Brush)GetValue(ItemBorderSelectedColorProperty); }
            set { this.SetValue(ItemBorderSelectedColorProperty, value); }
        }
        #endregion

        #region 事件注册
        /// <summary>
        /// 鼠标左击事件
        /// </summary>
        public ListBoxMouseEventHandler ItemLeftDown
        {
            get { return _itemLeftDown; }
            set { _itemLeftDown = value; }
        }

        /// <summary>
        /// 鼠标左键盘双击事件
        /// </summary>
        public ListBoxMouseEventHandler ItemLeftDoubleClick
        {
            get { return _itemLeftDoubleClick; }
            set { _itemLeftDoubleClick = value; }
        }

        /// <summary>
        /// 鼠标右击事件
        /// </summary>
        public ListBoxMouseEventHandler ItemRightDown
        {
            get { return _itemRightDown; }
            set { _itemRightDown = value; }
        }

        /// <summary>
        /// 鼠标进入控件触发事件
        /// </summary>
        public Action ControlEnter
        {
            get { return _controlEnter; }
            set { _controlEnter = value; }
        }

        /// <summary>
        /// 鼠标离开控件触发事件
        /// </summary>
        public Action ControlLeave
        {
            get { return _controlLeave; }
            set { _controlLeave = value; }
        }
        #endregion
        #region 公共方法
        /// <summary>
        /// 增加一个item
        /// </summary>
        public void AddItem(CapturePicInfo capPicInfo)
        {
            // Null is ignored. Inserting at 0 rather than appending puts the newest capture on
            // top: adding ids 1, 2 and 3 in turn lists them as 3, 2, 1.
            if (capPicInfo != null)
                _itemSource.Insert(0, capPicInfo);
        }

        /// <summary>
        /// 根据图片Id删除一个Item
        /// </summary>
        /// <param name="picId"></param>
        public void DeleteItem(int picId)
        {
            // Linear scan by PicId. Only the first match is removed, so a second item with the
            // same id stays, and an unknown id changes nothing. The removal happens after the loop
            // because changing an ObservableCollection while a foreach enumerates it throws.
            CapturePicInfo item = null;
            foreach (CapturePicInfo info in _itemSource)
            {
                if (info.PicId.Equals(picId))
                {
                    item = info;
                    break;
                }
            }
            if (item != null)
                _itemSource.Remove(item);
        }

        /// <summary>
        /// 清空ListBox
        /// </summary>
        public void Clear()
        {
            // Removes every item; the assigned callbacks and brushes are kept.
            _itemSource.Clear();
        }
        #endregion
        #region 过滤事件的Handle
        /// <summary>
        /// Item的鼠标按下事件，分发左击、右击和左键双击
        /// </summary>
        private void Bd_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The press can land on any element inside an item's template, so the ListBoxItem is
            // looked up from e.OriginalSource through VisualUpwardSearch. A press that finds no
            // item, or an item whose DataContext is not a CapturePicInfo, is ignored.
            ListBoxItem item = (e.OriginalSource as DependencyObject).VisualUpwardSearch<ListBoxItem>() as ListBoxItem;
            if (item == null)
                return;
            CapturePicInfo capPic = item.DataContext as CapturePicInfo;
            if (capPic == null)
                return;
            // A double click arrives as two presses: the first, with ClickCount 1, fires
            // ItemLeftDown, and the second, with ClickCount 2, fires ItemLeftDoubleClick. Left is
            // tested before right, so a press with both buttons held counts as left. A right press
            // with ClickCount 2, or any press with ClickCount 3 or more, raises nothing.
            if (e.ClickCount == 1)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    if (ItemLeftDown != null)
                        ItemLeftDown(capPic.PicId);
                }
                else if (e.RightButton == MouseButtonState.Pressed)
                {
                    if (ItemRightDown != null)
                        ItemRightDown(capPic.PicId);
                }
            }
            else if (e.LeftButton == MouseButtonState.Pressed && e.ClickCount == 2)
            {
                if (ItemLeftDoubleClick != null)
                    ItemLeftDoubleClick(capPic.PicId);
            }
        }

        /// <summary>
        /// Enter and leave only forward to the optional callbacks; when none is assigned, they do
        /// nothing.
        /// </summary>
        private void Bd_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (ControlEnter != null)
                ControlEnter();
        }
        private void Bd_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (ControlLeave != null)
                ControlLeave();
        }
        #endregion
    }
}
