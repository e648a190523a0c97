/*
 * Holds a screen's ID, its assigned group and its display state, raising PropertyChanged for the
 * brush and current-group properties so bound views refresh, while ID and GroupID change without
 * notice; UnConfigure puts the assignment and colours back to their defaults.
 */
using System.Windows.Media;
using System.ComponentModel;

namespace WPFComponent.Petrel.VSSClient
{
    public class Screen : INotifyPropertyChanged
    {

        #region field,propertiy

        private int _id = 0;
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _groupid = 0;
        public int GroupID
        {
            get { return _groupid; }
            set { _groupid = value; }
        }

        private SolidColorBrush _backColor = new SolidColorBrush(Colors.White);
        public SolidColorBrush BackColor
        {
            get { return _backColor; }
            set 
            { 
                _backColor = value; 
                OnPropertyChanged("BackColor");
            }
        }


        private SolidColorBrush _borderColor = new SolidColorBrush(Colors.Gray);
        public SolidColorBrush BorderColor
        {
            get { return _borderColor; }
            set 
            { 
                _borderColor = value; 
                OnPropertyChanged("BorderColor");
            }
        }



        private bool _isCurrentGroup = false;
        public bool IsCurrentGroup
        {
            get { return _isCurrentGroup; }
            set 
            { 
                _isCurrentGroup = value;
                OnPropertyChanged("IsCurrentGroup");
            }
        }

        #endregion

        /// <summary>
        /// Restores the white background, gray border and group ID 0 that the field initializers
        /// set; each brush setter raises its own change event.
        /// </summary>
        public void UnConfigure()
        {
            BackColor = new SolidColorBrush(Colors.White);
            BorderColor = new SolidColorBrush(Colors.Gray);
            GroupID = 0;
            IsCurrentGroup = false; 
        }

        #region INotifyProperty

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler is attached, passing the given property name
        /// exactly as written.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        #endregion
	}
}
