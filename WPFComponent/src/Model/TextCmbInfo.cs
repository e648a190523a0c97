/*
 * Holds a combo cell's item list and selected position, raising a change notification when either
 * is replaced so bound views refresh.
 */
using System.Collections.ObjectModel;

namespace WPFComponent.Model
{
    /// <summary>
    /// ListView 中带下拉框单元格的值：可选项和选中项
    /// </summary>
    public class TextCmbInfo : NotificationObject
    {
        private ObservableCollection<TextCmbItemInfo> _ocSources = new ObservableCollection<TextCmbItemInfo>();
        /// <summary>
        /// -1 means no item is selected; the setter does no range check against OcSources, and
        /// replacing OcSources leaves it unchanged.
        /// </summary>
        private int _selectedIndex = -1;

        public ObservableCollection<TextCmbItemInfo> OcSources
        {
            get { return _ocSources; }
            set
            {
                _ocSources = value;
                RaisePropertyChanged("OcSources");
            }
        }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                RaisePropertyChanged("SelectedIndex");
            }
        }
    }
}
