/*
 * Declares the three visual states of the lock button and the callback signatures for time bar
 * events: dragging, later-query record and time span changes, menu clicks, preview windows, label
 * operations, video time changes, camera name display and camera selection. Several come in pairs,
 * one taking sender plus an args object and one taking the bare values.
 */
using System;
using System.Windows;

namespace WPFComponent.VideoTimeBarData
{
    public enum RecordLockStatus
    {
        Normal,
        Hover,
        Pressed
    }

    public delegate void DragTimeHandler(object sender, bool isStartDrag);
    public delegate void LaterQueryCameraRecordChangeEventHandler(object sender, LaterQueryCameraRecordChangeEventArgs e);
    public delegate void LaterQueryCameraRecordChangedHandler(CameraRecord laterQueryCameraRecord);
    public delegate void LaterQueryMenuClickEventHandler(object sender, LaterQueryMenuClickEventArgs e);
    public delegate void LaterQueryMenuClickHandler(long recordID, long menuID);
    public delegate void LaterQueryTimeSpanChangeEventHandler(object sender, LaterQueryTimeSpanChangeArgs e);
    public delegate void LaterQueryTimeSpanChangedHandler(CameraRecord laterQueryCameraRecord);
    public delegate void PreviewWindowOpenEventHandler(object sender, PreviewWindowOpenEventArgs e);
    public delegate void RecordLabelOperateHandler(long recordId, long labelId, Point mousePos);
    public delegate void RecordVideoTimeChangeEventHandler(object sender, RecordVideoTimeChangeEventArgs e);
    public delegate void RecordVideoTimeChangedHandler(long recordID, DateTime videoTime, bool isAllChange);
    /// <summary>
    /// videoTime is ref, so the handler can change the time that the caller reads after the call
    /// returns.
    /// </summary>
    public delegate void RulerPreviewWindowOpenHandler(bool isOpen, long recordID, ref DateTime videoTime);
    public delegate void SelectedCameraRecordChangedEventHandler(object sender, SelectedCameraRecordChangedEventArgs e);
    public delegate void SelectedCameraRecordChangedHandler(CameraRecord cameraRecord);
    public delegate void ShowCameraNameHandler(bool isOpen, Point position);
}
