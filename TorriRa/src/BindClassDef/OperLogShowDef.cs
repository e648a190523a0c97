/*
 * Holds one operation-log row for binding: sequence number, time, target, result text and error
 * code. Every setter stores the value and then raises PropertyChanged with its property name; the
 * class is internal to its assembly.
 */
using System.ComponentModel;

namespace TorriRa.BindClassDef
{
    internal class OperLogShowDef : INotifyPropertyChanged
    {
        private long _operIndex;
        /// <summary>
        /// Time is stored as text, so this class neither parses nor formats it.
        /// </summary>
        private string _operTime;
        private string _operObj;
        private string _operResult;
        /// <summary>
        /// An int error code kept alongside the text result; it starts at 0, and nothing here keeps
        /// it consistent with OperResult.
        /// </summary>
        private int _operErrCode;

        public long OperIndex
        {
            get { return _operIndex; }
            set
            {
                _operIndex = value;
                // The literal must match the property name for bound columns to refresh.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("OperIndex"));
            }
        }

        public string OperTime
        {
            get { return _operTime; }
            set
            {
                _operTime = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("OperTime"));
            }
        }

        public string OperObj
        {
            get { return _operObj; }
            set
            {
                _operObj = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("OperObj"));
            }
        }

        public string OperResult
        {
            get { return _operResult; }
            set
            {
                _operResult = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("OperResult"));
            }
        }

        public int OperErrCode
        {
            get { return _operErrCode; }
            set
            {
                _operErrCode = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("OperErrCode"));
            }
        }

        #region 实现INotifyPropertyChanged事件

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion 实现INotifyPropertyChanged事件
    }
}
