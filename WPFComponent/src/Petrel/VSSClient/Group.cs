/*
 * A notifying view-model for one group in an ordered list; every setter raises PropertyChanged
 * even when the value is the same. SwapValue lets a list reorder groups by exchanging their
 * contents rather than moving the objects.
 */
using WPFComponent.Model;

namespace WPFComponent.Petrel.VSSClient
{
    /// <summary>
    /// 轮巡分组
    /// </summary>
    public class Group : NotificationObject
    {
        private int _id;
        private string _name;
        private bool _isChecked;
        private int _order;
        private bool _canUp;
        private bool _canDown;

        public int ID
        {
            get { return _id; }
            set { _id = value; RaisePropertyChanged("ID"); }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; RaisePropertyChanged("Name"); }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; RaisePropertyChanged("IsChecked"); }
        }

        public int Order
        {
            get { return _order; }
            set { _order = value; RaisePropertyChanged("Order"); }
        }

        public bool CanUp
        {
            get { return _canUp; }
            set { _canUp = value; RaisePropertyChanged("CanUp"); }
        }

        public bool CanDown
        {
            get { return _canDown; }
            set { _canDown = value; RaisePropertyChanged("CanDown"); }
        }

        /// <summary>
        /// 交换两个分组的内容，顺序号留在原位，列表中的位置因此互换
        /// </summary>
        public static void SwapValue(Group a, Group b)
        {
            // Only these three are saved, since a's values are overwritten before b receives them;
            // e.g. a=(1,"A",true) and b=(2,"B",false) end as a=(2,"B",false) and b=(1,"A",true).
            int id = a.ID;
            string name = a.Name;
            bool isChecked = a.IsChecked;
            // Each assignment raises its own PropertyChanged, so a swap sends six notifications.
            a.ID = b.ID;
            a.Name = b.Name;
            a.IsChecked = b.IsChecked;
            b.ID = id;
            b.Name = name;
            b.IsChecked = isChecked;
        }
    }
}
