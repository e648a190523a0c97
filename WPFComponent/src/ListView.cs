/*
 * Builds a table-style list whose columns and rows are added in code. Each AddColumn call adds a
 * GridViewColumn to the view and a same-named DataColumn to a private DataTable, and that table's
 * DefaultView is the ItemsSource, so cell templates bind to row values by column name. Hidden
 * columns exist only in the table, so table column indexes and displayed cell indexes differ;
 * GetTextComboBox converts between them before walking a row's visual tree. The combo box last
 * selected is remembered, so a left-button release can hide it, and gripper handlers manage the
 * column-resize cursor.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows.Media;
using System.Data;
using WPFComponent.Model;
using System.Windows.Input;
using System.Threading;
using System.Windows.Controls.Primitives;

namespace WPFComponent
{
    /// <summary>
    /// 自定义的ListView，通过DataTable给内部的ListView添加Row
    /// </summary>
    public partial class ListView : System.Windows.Controls.ListView
    {
        /// <summary>
        /// Row defaults are white when normal, light grey on hover and blue-grey when selected,
        /// with a slightly darker grey as the alternate colour.
        /// </summary>
        public static readonly DependencyProperty ItemNormalColorProperty =
            DependencyProperty.Register("ItemNormalColor", typeof(Brush), typeof(ListView),
            new PropertyMetadata(Brushes.White));

        public static readonly DependencyProperty ItemHoverColorProperty =
            DependencyProperty.Register("ItemHoverColor", typeof(Brush), typeof(ListView),
            new PropertyMetadata(new SolidColorBrush(Color.FromRgb(231, 231, 231))));

        public static readonly DependencyProperty ItemSelectedColorProperty =
            DependencyProperty.Register("ItemSelectedColor", typeof(Brush), typeof(ListView),
            new PropertyMetadata(new SolidColorBrush(Color.FromRgb(200, 204, 211))));

        public static readonly DependencyProperty AlternateColorProperty =
            DependencyProperty.Register("AlternateColor", typeof(Brush), typeof(ListView),
            new PropertyMetadata(new SolidColorBrush(Color.FromRgb(242, 242, 242))));

        /// <summary>
        /// Sizes default to a row height of 30, a header height of 35 and a header thumb height of
        /// 20.
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty =
            DependencyProperty.Register("ItemHeight", typeof(double), typeof(ListView),
            new PropertyMetadata(30d));

        public static readonly DependencyProperty HeaderColorProperty =
            DependencyProperty.Register("HeaderColor", typeof(Brush), typeof(ListView),
            new PropertyMetadata(new SolidColorBrush(Color.FromRgb(250, 250, 250))));

        public static readonly DependencyProperty HeaderForegroundProperty =
            DependencyProperty.Register("HeaderForeground", typeof(Brush), typeof(ListView),
            new PropertyMetadata(new SolidColorBrush(Color.FromRgb(121, 121, 121))));

        public static readonly DependencyProperty HeaderHeightProperty =
            DependencyProperty.Register("HeaderHeight", typeof(double), typeof(ListView),
            new PropertyMetadata(35d));

        public static readonly DependencyProperty HeaderThumbHeightProperty =
            DependencyProperty.Register("HeaderThumbHeight", typeof(double), typeof(ListView),
            new PropertyMetadata(20d));

        public static readonly DependencyProperty HeaderVisibilityProperty =
            DependencyProperty.Register("HeaderVisibility", typeof(Visibility), typeof(ListView),
            new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// _gvDefault and _dataTable stay in step: the i-th GridView column matches the i-th
        /// non-hidden table column, because AddColumn adds to both and AddHideColumn only to the
        /// table.
        /// </summary>
        private GridView _gvDefault = new GridView();
        private DataTable _dataTable = new DataTable("ListViewDataTable");

        //当前选中的TextComboBox
        private TextComboBox _textComboBox = null;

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
        /// item背景图——交替颜色
        /// </summary>
        [Category("Item")]
        public Brush AlternateColor
        {
            get { return (Brush)GetValue(AlternateColorProperty); }
            set { this.SetValue(AlternateColorProperty, value); }
        }
        /// <summary>
        /// item高度
        /// </summary>
        [Category("Item")]
        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { this.SetValue(ItemHeightProperty, value); }
        }

        /// <summary>
        /// ListView的Header背景
        /// </summary>
        [Category("Header")]
        public Brush HeaderColor
        {
            get { return (Brush)GetValue(HeaderColorProperty); }
            set { this.SetValue(HeaderColorProperty, value); }
        }
        /// <summary>
        /// ListView的Header前景
        /// </summary>
        [Category("Header")]
        public Brush HeaderForeground
        {
            get { return (Brush)GetValue(HeaderForegroundProperty); }
            set { this.SetValue(HeaderForegroundProperty, value); }
        }

        /// <summary>
        /// ListView的Header高度
        /// </summary>
        [Category("Header")]
        public double HeaderHeight
        {
            get { return (double)GetValue(HeaderHeightProperty); }
            set { this.SetValue(HeaderHeightProperty, value); }
        }

        /// <summary>
        /// ListView的Header的Thumb高度
        /// </summary>
        [Category("Header")]
        public double HeaderThumbHeight
        {
            get { return (double)GetValue(HeaderThumbHeightProperty); }
            set { this.SetValue(HeaderThumbHeightProperty, value); }
        }

        /// <summary>
        /// ListView的Header的Visibility
        /// </summary>
        [Category("Header")]
        public Visibility HeaderVisibility
        {
            get { return (Visibility)GetValue(HeaderVisibilityProperty); }
            set { this.SetValue(HeaderVisibilityProperty, value); }
        }


        public ListView()
        {
            this.InitializeComponent();
            // View and ItemsSource are set once here; the table starts with no columns, and all
            // columns and rows come later through the public methods.
            View = _gvDefault;
            //ListViewDataTable的DataView作为ItemsSource
            this.ItemsSource = _dataTable.DefaultView;
            // With no sort descriptions, the displayed row order matches table row order, which
            // the index-based methods rely on when they pass a table row index to
            // ContainerFromIndex.
            Items.SortDescriptions.Clear();
        }

        #region 私有方法
        /// <summary>
        /// 递归寻找GridViewColumn
        /// </summary>
        private GridViewColumn FindColumn(DependencyObject element)
        {
            // Walks up the visual parents from element to the first GridViewColumnHeader and
            // returns its column; a null start, or reaching the root without a header, gives null.
            if (element == null)
                return null;
            for (; element != null; element = VisualTreeHelper.GetParent(element))
            {
                if (element is GridViewColumnHeader)
                {
                    return ((GridViewColumnHeader)element).Column as GridViewColumn;
                }
            }
            return null;
        }
        /// <summary>
        /// 鼠标进入列头分隔条时显示调整宽度的光标
        /// </summary>
        private void PART_HeaderGripper_MouseEnter(object sender, MouseEventArgs e)
        {
            Thumb th = sender as Thumb;
            th.Cursor = Cursors.SizeWE;
        }
 
        /// <summary>
        /// 松开列头分隔条后恢复调整宽度的光标
        /// </summary>
        private void PART_HeaderGripper_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The reset is made from a new thread that Invokes back onto the UI thread, where the
            // Thumb must be touched. Because the UI thread is still handling this mouse-up, the
            // change runs only after that handling ends, which replaces a No cursor left by
            // MouseMove.
            Thread st = new Thread(() => {
                Thumb thumb = sender as Thumb;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    thumb.Cursor = Cursors.SizeWE;
                }));
            });
            st.Start();
        }
 
        private void PART_HeaderGripper_MouseMove(object sender, MouseEventArgs e)
        {
            Thumb th = sender as Thumb;
            th.Cursor = Cursors.SizeWE;
            GridViewColumn gvc = FindColumn(th);
            if (gvc == null)
                return;
            // The width is compared only while the gripper holds mouse capture, that is, during a
            // drag. At or below MinWidth (for example, width 40 with MinWidth 40) the cursor
            // becomes No; otherwise it stays SizeWE as set above.
            if (th.IsMouseCaptured)
            {
                double mw = gvc.MinWidth;
                if (gvc.Width <= mw)
                    th.Cursor = Cursors.No;
            }
        }
        /// <summary>
        /// Attached by CreateTextComboBoxTemplate to every combo-box cell; it records the cell that
        /// raised Select_Item_Event, so ListView_MouseLeftButtonUp can hide it.
        /// </summary>
        public void TextComboBox_Select_Item(object sender, RoutedEventArgs e)
        {
            _textComboBox = e.Source as TextComboBox;
        }
        private void ListView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Hides the last recorded combo box on a left-button release in the list. The field is
            // not cleared, so later releases call HideComboBox on the same box again.
            if (_textComboBox != null)
                _textComboBox.HideComboBox();
        }

        private DataTemplate CreateTextComboBoxTemplate(string propertyPath)
        {
            // An empty path gives no template, and AddColumn then assigns a null CellTemplate.
            if (string.IsNullOrEmpty(propertyPath))
                return null;
            DataTemplate tp = new DataTemplate();
            tp.DataType = typeof(TextComboBox);

            // The cell's DataContext binds to the row's value in column propertyPath, a
            // TextCmbInfo per AddColumn. The next two bindings have no source, so they resolve
            // against that value, which must expose OcSources and SelectedIndex. SelectedIndex is
            // TwoWay, so a choice made in the combo box is written back to the cell object.
            Binding dataContextBind = new Binding();
            dataContextBind.Path = new PropertyPath(propertyPath);

            Binding selectItemSourcesBind = new Binding();
            selectItemSourcesBind.Path = new PropertyPath("OcSources");

            Binding selectedIndexBind = new Binding();
            selectedIndexBind.Mode = BindingMode.TwoWay;
            selectedIndexBind.Path = new PropertyPath("SelectedIndex");

            FrameworkElementFactory txtComboBox = new FrameworkElementFactory(typeof(TextComboBox));

            txtComboBox.AddHandler(TextComboBox.Select_Item_Event, new SelectItemDelegate(TextComboBox_Select_Item));

            txtComboBox.SetBinding(TextComboBox.DataContextProperty, dataContextBind);
            txtComboBox.SetBinding(TextComboBox.DataSourcesProperty, selectItemSourcesBind);
            txtComboBox.SetBinding(TextComboBox.SelectedIndexProperty, selectedIndexBind);
            tp.VisualTree = txtComboBox;
            return tp;
        }

        private DataTemplate CreateTextBlockTemplate(string propertyPath)
        {
            if (string.IsNullOrEmpty(propertyPath))
                return null;
            DataTemplate tp = new DataTemplate();
            tp.DataType = typeof(TextBlock);
            // Text binds to the same-named column of the row's DataRowView; the text is centred
            // and cut with an ellipsis when the column is narrower than the value.
            Binding dataContextBind = new Binding();
            dataContextBind.Path = new PropertyPath(propertyPath);

            FrameworkElementFactory txtBlock = new FrameworkElementFactory(typeof(TextBlock));
            txtBlock.SetBinding(TextBlock.TextProperty, dataContextBind);
            txtBlock.SetValue(TextBlock.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            txtBlock.SetValue(TextBlock.VerticalAlignmentProperty, VerticalAlignment.Center);
            txtBlock.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
            tp.VisualTree = txtBlock;
            return tp;
        }

        private bool IsRowIndexValid(int rowIndex)
        {
            // Valid row indexes run from 0 to Rows.Count-1; on an empty table, every index is
            // rejected.
            if (0 <= rowIndex && rowIndex < _dataTable.Rows.Count)
                return true;
            else
                return false;
        }

        private bool IsColumnIndexValid(int columnIndex)
        {
            if (0 <= columnIndex && columnIndex < _dataTable.Columns.Count)
                return true;
            else
                return false;
        }

        private UIElement GetListViewCellControl(int rowIndex, int columnIndex, bool isTextComboBox = false)
        {
            // ContainerFromIndex gives null for a row whose container has not been generated, such
            // as one scrolled out of view under virtualization, so only realized rows can be read.
            UIElement parent = ((ItemContainerGenerator.ContainerFromIndex(rowIndex)) as UIElement);
            if (parent == null)
                return null;

            // The search follows only the first child at each level until it meets the
            // GridViewRowPresenter. That presenter has one ContentPresenter child per displayed
            // cell, so columnIndex here is a display index and must be below the number of visible
            // columns, or GetChild throws.
            parent = VisualTreeHelper.GetChild(parent, 0) as UIElement;

            while (parent != null)
            {
                if (parent is GridViewRowPresenter)
                {
                    DependencyObject cellParent = VisualTreeHelper.GetChild(parent, columnIndex);
                    ContentPresenter presenter = cellParent as ContentPresenter;

                    int childrenCount = VisualTreeHelper.GetChildrenCount(cellParent);
                    if (childrenCount <= 0)
                        return null;
                    // The cell presenter's first child is the root built by the column's
                    // CellTemplate, a TextComboBox or a TextBlock; a cell with no children gives
                    // null.
                    UIElement element = VisualTreeHelper.GetChild(cellParent, 0) as UIElement;

                    return element;
                }

                parent = VisualTreeHelper.GetChild(parent, 0) as UIElement;
            }

            return parent;
        }

        #endregion

        #region 对外开放方法

        /// <summary>
        /// 增加一个列
        /// </summary>
        /// <param name="headerName">列的名字</param>
        /// <param name="propertyName">这一列绑定的数据名称</param>
        /// <param name="width">列初始宽度</param>
        /// <param name="minWidth">最小宽度</param>
        /// <param name="isTextComboBox">是否带有输入框</param>
        public void AddColumn(string headerName, string propertyName, double width, double minWidth, bool isTextComboBox = false)
        {
            // The view column and the data column are created as a pair. The DataColumn is named
            // propertyName, which is also the cell template's binding path, so cells read the
            // matching value. Combo-box columns store TextCmbInfo values and the others store
            // strings. A propertyName the table already has makes the table's Columns.Add throw.
            GridViewColumn gridViewColumn = new GridViewColumn();
            gridViewColumn.Width = width;
            gridViewColumn.MinWidth = minWidth;
            gridViewColumn.Header = headerName;
            DataColumn dataColumn = null;
            if (isTextComboBox)
            {
                gridViewColumn.CellTemplate = this.CreateTextComboBoxTemplate(propertyName);
                dataColumn = new DataColumn(propertyName, typeof(TextCmbInfo));
            }
            else
            {
                gridViewColumn.CellTemplate = CreateTextBlockTemplate(propertyName);
                dataColumn = new DataColumn(propertyName, typeof(string));
            }
            _gvDefault.Columns.Add(gridViewColumn);
            _dataTable.Columns.Add(dataColumn);
        }

        /// <summary>
        /// 增加一个隐藏的列
        /// </summary>
        /// <param name="propertyName">隐藏列的名称</param>
        /// <param name="propertyType">隐藏列的属性类型</param>
        public void AddHideColumn(string propertyName, Type propertyType)
        {
            if (propertyName != null && propertyType != null)
            {
                // Hidden columns go only into the table, never into the GridView, so they carry
                // row values that are not shown; MappingType.Hidden is what GetTextComboBox checks
                // to skip them. A null name or type is ignored.
                DataColumn dataColumn = new DataColumn(propertyName, propertyType);
                dataColumn.ColumnMapping = MappingType.Hidden;
                _dataTable.Columns.Add(dataColumn);
            }
        }

        /// <summary>
        /// 增加一行数据
        /// </summary>
        /// <param name="values">与列属性一一对应</param>
        public void AddDataRow(params object[] values)
        {
            // Values are matched by position to every table column, hidden ones included, in the
            // order the columns were added. For example, after a Name column and a hidden int Id
            // column, a row is ("cam1", 7). Passing more values than there are columns makes
            // Rows.Add throw.
            _dataTable.Rows.Add(values);
        }

        /// <summary>
        /// 增加一行控制状态更改的数据
        /// </summary>
        /// <param name="controlType">控制类型</param>
        /// <param name="log">控制日志</param>
        public void AddControlLog(string controlType, string log)
        {
            // Fills the first three table columns in order with the type, the log text and the
            // local time as 24-hour HH:mm:ss, for example 14:05:09.
            this.AddDataRow(new object[] { controlType, log, DateTime.Now.ToString("HH:mm:ss") });
        }

        /// <summary>
        /// 删除一行数据
        /// </summary>
        /// <param name="rowIndex">行索引</param>
        public void DeleteDataRow(int rowIndex)
        {
            // Out-of-range indexes, including any index on an empty table, are ignored.
            if (0 <= rowIndex && rowIndex < _dataTable.Rows.Count)
            {
                _dataTable.Rows.RemoveAt(rowIndex);
            }
        }
        /// <summary>
        /// 交换两行数据
        /// </summary>
        /// <param name="rowIndex">行一</param>
        /// <param name="anotherIndex">行二</param>
        public bool SwapDataRow(int rowIndex, int anotherIndex)
        {
            // Returns false and changes nothing when either index is invalid or both are equal.
            if (IsRowIndexValid(rowIndex) == false || IsRowIndexValid(anotherIndex) == false)
                return false;
            if (rowIndex == anotherIndex)
                return false;
            // Both rows' values are copied into new rows before the originals are removed.
            DataRow oneRow = _dataTable.NewRow();
            oneRow.ItemArray = _dataTable.Rows[rowIndex].ItemArray;
            DataRow twoRow = _dataTable.NewRow();
            twoRow.ItemArray = _dataTable.Rows[anotherIndex].ItemArray;
            // The higher index is removed first so the lower one still points at its row, and the
            // lower slot is refilled before the higher one. With rows A, B, C, D and indexes 1 and
            // 3: removing 3 gives A, B, C; removing 1 gives A, C; inserting D at 1 gives A, D, C;
            // inserting B at 3 gives A, D, C, B.
            if (rowIndex > anotherIndex)
            {
                _dataTable.Rows.RemoveAt(rowIndex);
                _dataTable.Rows.RemoveAt(anotherIndex);
                _dataTable.Rows.InsertAt(oneRow, anotherIndex);
                _dataTable.Rows.InsertAt(twoRow, rowIndex);
            }
            else
            {
                _dataTable.Rows.RemoveAt(anotherIndex);
                _dataTable.Rows.RemoveAt(rowIndex);
                _dataTable.Rows.InsertAt(twoRow, rowIndex);
                _dataTable.Rows.InsertAt(oneRow, anotherIndex);
            }
            return true;
        }

        /// <summary>
        /// 删除全部行
        /// </summary>
        public void ClearDataRows()
        {
            // Removes the rows only; all columns, hidden ones included, stay.
            _dataTable.Rows.Clear();
        }

        /// <summary>
        /// 获取TextComboBox控件
        /// </summary>
        /// <param name="rowIndex">行索引</param>
        /// <param name="columnIndex">列索引</param>
        /// <returns>null或者有效值</returns>
        public TextComboBox GetTextComboBox(int rowIndex, int columnIndex)
        {
            // Column validity is checked against table columns, which include hidden ones. A hidden
            // column has no cell, and the displayed cell index skips the hidden columns before it.
            if (IsRowIndexValid(rowIndex) && IsColumnIndexValid(columnIndex)
                && _dataTable.Columns[columnIndex].ColumnMapping != MappingType.Hidden)
            {
                // Example: with table columns Name, Id (hidden) and Mode, asking for column 2
                // counts only Name before it, so cellIndex is 1, the second displayed cell.
                int cellIndex = 0;
                for (int i = 0; i < columnIndex; i++)
                {
                    if (_dataTable.Columns[i].ColumnMapping != MappingType.Hidden)
                        cellIndex++;
                }
                // The result is null when the row is not realized or when the cell's template root
                // is not a TextComboBox, as in a text column.
                UIElement uie = GetListViewCellControl(rowIndex, cellIndex);
                TextComboBox textComboBox = uie as TextComboBox;
                return textComboBox;
            }
            return null;
        }
        #endregion
    }
}
