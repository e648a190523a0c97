/*
 * A bindable item holding an integer id and a string name that raises PropertyChanged on every
 * assignment, even when the value is unchanged. Each setter stores the value before notifying, so
 * handlers read the new value.
 */
using System.ComponentModel;

namespace WPFComponent.Model
{
    /// <summary>
    /// 文本下拉实体
    /// </summary>
    public class TextCmbItemInfo: INotifyPropertyChanged
    {
        #region public 属性
        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            get { return _id; }
            set
            {
                _id = value;
                // The string must match the property name exactly, or bindings on Id will not
                // refresh.
                this.OnPropertyChange("Id");
            }
        }
        /// <summary>
        /// 项名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                this._name = value;
                this.OnPropertyChange("Name");
            }
        }
        #endregion
        #region 通知属性                                                                              
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChange(string prop)
        {
            // With no subscriber the event is null, so raising is skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }  
        #endregion
        #region 成员变量
        // 控件ID.
        private int _id = 0;
        // 项名.
        private string _name;
        #endregion
    }
}
