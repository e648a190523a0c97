/*
 * Holds one resource-change row for binding: index, time, type, name and description. Each setter
 * stores the value and raises PropertyChanged with its property name, whether or not the value
 * changed; the class is internal to its assembly.
 */
using System.ComponentModel;

namespace TorriRa.BindClassDef
{
    internal class ResChgDef : INotifyPropertyChanged
    {
        /// <summary>
        /// The index starts at 0 and all four strings at null, so bound text is empty until it is
        /// set.
        /// </summary>
        private long _resIndex;
        /// <summary>
        /// Time is stored as already formatted text; no parsing happens here.
        /// </summary>
        private string _resTime;
        private string _resType;
        private string _resName;
        private string _resDesc;

        public long ResIndex
        {
            get { return _resIndex; }
            set
            {
                _resIndex = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ResIndex"));
            }
        }

        public string ResTime
        {
            get { return _resTime; }
            set
            {
                _resTime = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ResTime"));
            }
        }

        public string ResType
        {
            get { return _resType; }
            set
            {
                _resType = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ResType"));
            }
        }

        public string ResName
        {
            get { return _resName; }
            set
            {
                _resName = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ResName"));
            }
        }

        public string ResDesc
        {
            get { return _resDesc; }
            set
            {
                _resDesc = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ResDesc"));
            }
        }

        #region 实现INotifyPropertyChanged事件

        /// <summary>
        /// Null while nothing listens; the ?. calls then skip notification.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion 实现INotifyPropertyChanged事件
    }
}
