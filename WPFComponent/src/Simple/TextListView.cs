/*
 * A text-only grid list. Columns are added in order, and each binds to the row indexer path
 * "[index]". Rows are ListViewData objects kept in an observable collection that serves as
 * ItemsSource. SetData creates rows on demand and writes into a row's indexer, whose change
 * notification updates the bound cell. Header height, row height and header background are applied
 * by replacing a whole container style each time one of them is set.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DorderixSimple;

namespace WPFComponent.Simple
{
    /// <summary>
    /// 纯文字列表：按列添加表头，按行列写入文字
    /// </summary>
    public class TextListView : System.Windows.Controls.ListView
    {
        private GridView _gridView = new GridView();
        private ObservableCollection<ListViewData> _rows = new ObservableCollection<ListViewData>();
        /// <summary>
        /// NaN is WPF's automatic height, so while HeaderHeight or CellHeight is unset, the styles
        /// built from them keep heights automatic.
        /// </summary>
        private double _headerHeight = double.NaN;
        private double _cellHeight = double.NaN;
        private Brush _headerBackground = null;

        public TextListView()
        {
            View = _gridView;
            ItemsSource = _rows;
        }

        public double HeaderHeight
        {
            get { return _headerHeight; }
            set
            {
                _headerHeight = value;
                UpdateHeaderStyle();
            }
        }

        public Brush HeaderBackground
        {
            get { return _headerBackground; }
            set
            {
                _headerBackground = value;
                UpdateHeaderStyle();
            }
        }

        public double CellHeight
        {
            get { return _cellHeight; }
            set
            {
                _cellHeight = value;
                // A new style replaces ItemContainerStyle on every set, so an item container style
                // assigned elsewhere earlier is discarded.
                Style style = new Style(typeof(ListViewItem));
                style.Setters.Add(new Setter(HeightProperty, value));
                ItemContainerStyle = style;
            }
        }

        public void AddColumn(string text, double width)
        {
            GridViewColumn column = new GridViewColumn();
            column.Header = text;
            column.Width = width;
            // The path uses the column count before the add, so the first column binds "[0]" and
            // the second "[1]". Columns are therefore tied to cell indexes by the order of
            // AddColumn calls.
            column.DisplayMemberBinding = new Binding("[" + _gridView.Columns.Count + "]");
            _gridView.Columns.Add(column);
        }

        public void ModifyColumnWidth(int index, double width)
        {
            // Out-of-range indexes are ignored without notice.
            if (index >= 0 && index < _gridView.Columns.Count)
            {
                _gridView.Columns[index].Width = width;
            }
        }

        /// <summary>
        /// 写入一个单元格，行不够时补足
        /// </summary>
        public void SetData(int row, int column, string data)
        {
            if (row < 0 || column < 0)
            {
                return;
            }
            // Writing row 5 into an empty list first adds six rows (0 to 5). Each shows as a blank
            // line until it is filled.
            while (_rows.Count <= row)
            {
                _rows.Add(new ListViewData());
            }
            _rows[row][column] = data;
        }

        public void ClearData()
        {
            _rows.Clear();
        }

        public void DeleteData(int index)
        {
            // Later rows move up by one, so row numbers given to SetData after a delete refer to
            // the shifted rows.
            if (index >= 0 && index < _rows.Count)
            {
                _rows.RemoveAt(index);
            }
        }

        private void UpdateHeaderStyle()
        {
            // Both setters are rebuilt together, so setting HeaderHeight keeps an earlier
            // HeaderBackground and vice versa. With no background set, headers keep their default
            // look.
            Style style = new Style(typeof(GridViewColumnHeader));
            style.Setters.Add(new Setter(HeightProperty, _headerHeight));
            if (_headerBackground != null)
            {
                style.Setters.Add(new Setter(BackgroundProperty, _headerBackground));
            }
            _gridView.ColumnHeaderContainerStyle = style;
        }
    }
}
