/*
 * A row of string cells addressed by column index. The row grows when a cell is written and
 * reports an indexer change, so that bindings with paths such as "[n]" refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace DorderixSimple
{
    /// <summary>
    /// TextListView 的一行，按列索引取放文字，列表绑定到索引器
    /// </summary>
    public class ListViewData : INotifyPropertyChanged
    {
        private List<string> _cells = new List<string>();

        public event PropertyChangedEventHandler PropertyChanged;

        public string this[int column]
        {
            // Out-of-range reads, including negative columns, return an empty string instead of
            // throwing.
            get { return (column >= 0 && column < _cells.Count) ? _cells[column] : string.Empty; }
            set
            {
                // Pads the row with empty cells, so writing column 3 of an empty row gives four
                // cells. A negative column skips the loop and the assignment then throws
                // ArgumentOutOfRangeException.
                while (_cells.Count <= column)
                {
                    _cells.Add(string.Empty);
                }
                _cells[column] = value;
                if (PropertyChanged != null)
                {
                    // "Item[]" is the property name WPF bindings watch for indexer changes, so
                    // every "[n]" binding on this row reads its value again.
                    PropertyChanged(this, new PropertyChangedEventArgs("Item[]"));
                }
            }
        }
    }
}
