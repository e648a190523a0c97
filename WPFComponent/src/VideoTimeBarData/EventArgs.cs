/*
 * Defines the objects passed with the video time bar's events: a whole CameraRecord for selection
 * and later-query changes, two ids for a menu click, and an id plus a time for playback and
 * preview changes. Each property is fixed by its constructor, except
 * PreviewWindowOpenEventArgs.VideoTime, which has a public setter.
 */
using System;

namespace WPFComponent.VideoTimeBarData
{
    public class LaterQueryCameraRecordChangeEventArgs : EventArgs
    {
        public LaterQueryCameraRecordChangeEventArgs(CameraRecord laterQueryCameraRecord)
        {
            LaterQueryCameraRecord = laterQueryCameraRecord;
        }

        public CameraRecord LaterQueryCameraRecord { get; private set; }
    }

    public class LaterQueryMenuClickEventArgs : EventArgs
    {
        public LaterQueryMenuClickEventArgs(long recordID, long menuID)
        {
            RecordID = recordID;
            MenuID = menuID;
        }

        public long RecordID { get; private set; }

        public long MenuID { get; private set; }
    }

    /// <summary>
    /// Carries the same single CameraRecord as LaterQueryCameraRecordChangeEventArgs. Because it is
    /// a separate type, a handler can tell this event apart from that one by type alone.
    /// </summary>
    public class LaterQueryTimeSpanChangeArgs : EventArgs
    {
        public LaterQueryTimeSpanChangeArgs(CameraRecord laterQueryCameraRecord)
        {
            LaterQueryCameraRecord = laterQueryCameraRecord;
        }

        public CameraRecord LaterQueryCameraRecord { get; private set; }
    }

    /// <summary>
    /// VideoTime 可由处理者修改，改变预览显示的时间
    /// </summary>
    public class PreviewWindowOpenEventArgs : EventArgs
    {
        public PreviewWindowOpenEventArgs(bool isOpen, long recordID, DateTime videoTime)
        {
            IsOpen = isOpen;
            RecordID = recordID;
            VideoTime = videoTime;
        }

        public bool IsOpen { get; private set; }

        public long RecordID { get; private set; }

        /// <summary>
        /// Every handler and the raiser share this one args object, so a value a handler assigns
        /// here is what the raiser reads back after the handlers return.
        /// </summary>
        public DateTime VideoTime { get; set; }
    }

    public class RecordVideoTimeChangeEventArgs : EventArgs
    {
        public RecordVideoTimeChangeEventArgs(long recordID, DateTime videoTime, bool isAllChange)
        {
            RecordID = recordID;
            VideoTime = videoTime;
            IsAllChange = isAllChange;
        }

        public long RecordID { get; private set; }

        public DateTime VideoTime { get; private set; }

        public bool IsAllChange { get; private set; }
    }

    public class SelectedCameraRecordChangedEventArgs : EventArgs
    {
        public SelectedCameraRecordChangedEventArgs(CameraRecord cameraRecord)
        {
            CameraRecord = cameraRecord;
        }

        public CameraRecord CameraRecord { get; private set; }
    }
}
