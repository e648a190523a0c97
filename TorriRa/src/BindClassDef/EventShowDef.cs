/*
 * Holds one event-list row for binding: the event's index, name, type, level, time, status and
 * uuid, plus the name and uuid of its source. Every setter stores the value and then raises
 * PropertyChanged with its own name, even when the value is unchanged. The class is internal, so
 * only code in this assembly can create it.
 */
using System.ComponentModel;

namespace TorriRa.BindClassDef
{
    internal class EventShowDef : INotifyPropertyChanged
    {
        /// <summary>
        /// All fields start at their defaults: the index at 0 and every string at null, so bound
        /// text shows empty until it is set.
        /// </summary>
        private long _eventIndex;
        private string _eventName;
        private string _eventType;
        private string _eventLevel;
        /// <summary>
        /// Time is held as already formatted text; this class does no parsing or formatting of it.
        /// </summary>
        private string _eventTime;
        private string _eventStatus;
        private string _eventUuid;
        private string _srcName;
        private string _srcUuid;

        public long EventIndex
        {
            get { return _eventIndex; }
            set
            {
                _eventIndex = value;
                // The literal name must stay equal to the property name, or bound controls are not
                // refreshed.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EventIndex"));
            }
        }

        public string EventName
        {
            get { return _eventName; }
            set
            {
                _eventName = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EventName"));
            }
        }

        public string EventType
        {
            get { return _eventType; }
            set
            {
                _eventType = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EventType"));
            }
        }

        public string EventLevel
        {
            get { return _eventLevel; }
            set
            {
                _eventLevel = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EventLevel"));
            }
        }

        public string EventTime
        {
            get { return _eventTime; }
            set
            {
                _eventTime = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EventTime"));
            }
        }

        public string EventStatus
        {
            get { return _eventStatus; }
            set
            {
                _eventStatus = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EventStatus"));
            }
        }

        public string EventUuid
        {
            get { return _eventUuid; }
            set
            {
                _eventUuid = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EventUuid"));
            }
        }

        public string SrcName
        {
            get { return _srcName; }
            set
            {
                _srcName = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SrcName"));
            }
        }

        public string SrcUuid
        {
            get { return _srcUuid; }
            set
            {
                _srcUuid = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SrcUuid"));
            }
        }

        #region 实现INotifyPropertyChanged事件

        /// <summary>
        /// Null until a binding or other handler subscribes; the ?. call then does nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion 实现INotifyPropertyChanged事件
    }
}
