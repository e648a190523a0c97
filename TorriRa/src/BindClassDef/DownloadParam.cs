/*
 * Holds one download row for binding: an index, a file name, a progress fraction with its display
 * text, and the query and download handles. Index, FileName, szPercent and Percent raise
 * PropertyChanged after storing their value; the two handles do not.
 */
using System.ComponentModel;

namespace TorriRa.BindClassDef
{
    public class DownloadParam: INotifyPropertyChanged
    {
        private int _index = -1;
        private string _fileName = string.Empty;
        /// <summary>
        /// The text and the float are stored separately and neither setter updates the other, so
        /// setting Percent to 0.5f leaves szPercent at "0.00%" until it is assigned too.
        /// </summary>
        private string _szPercent = "0.00%";
        private float _percent = 0.0f;
        /// <summary>
        /// Both handles start at -1 and change only when a caller assigns them.
        /// </summary>
        private int _qryHandle = -1;
        private int _downloadHandle = -1;

        public int Index
        {
            get { return _index; }
            set
            {
                _index = value;
                // With no subscribers, the setter only stores the value.
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Index"));
                }
            }
        }
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("FileName"));
                }
            }
        }

        public string szPercent
        {
            get { return _szPercent; }
            set
            {
                _szPercent = value;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("szPercent"));
                }
            }
        }

        public float Percent
        {
            get { return _percent; }
            set
            {
                _percent = value;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this,new PropertyChangedEventArgs("Percent"));
                }
            }
        }

        public int QryHandle
        {
            get { return _qryHandle; }
            set { _qryHandle = value; }
        }
        public int DownloadHandle
        {
            get { return _downloadHandle; }
            set { _downloadHandle = value; }
        }

        #region 实现INotifyPropertyChanged事件

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion 实现INotifyPropertyChanged事件
    }
}
