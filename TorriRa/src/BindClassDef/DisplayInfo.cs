/*
 * Holds the state of one video window for data binding: camera and device identity, stream
 * settings, frame rate and resolution, playback handles, and the recording segment and plan lists.
 * The setters for the descriptive values and the two lists store the value and then raise
 * PropertyChanged with the property name, so bound controls refresh. Handles, flags, window index
 * and the PTZ values are plain stored properties that raise nothing, so a view bound to them keeps
 * showing the old value after a change. No setter compares against the old value, so assigning the
 * same value still raises the event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TorriRa.BindClassDef
{
    public class DisplayInfo : INotifyPropertyChanged
    {
        private string _cameraName;
        private string _cameraUuid;
        private string _deviceName;
        private string _deviceUuid;
        /// <summary>
        /// Frame rate and resolution start as empty strings, while the names, uuids and stream
        /// strings start null until they are set.
        /// </summary>
        private string _frameRate = string.Empty;
        private string _resolution = string.Empty;

        private bool _isSelected = false;
        private bool _isPlay = false;
        /// <summary>
        /// PlayHandle, QryRecHandle and WndIndex all start at -1 and LastSeledWndHande at
        /// IntPtr.Zero; readers see these values until a caller assigns real ones.
        /// </summary>
        private int _playHandle = -1;
        private int _qryRecHandle = -1;
        private IntPtr _lastSeledWndHande = IntPtr.Zero;
        private int _wndIndex = -1;
        private string _prevewStreamType;//码流类型（主码流、子码流、第三码流）
        private string _previewStreamTraceType;//码流跟踪类型（无、类型1~ 类型5） 
        private string _location;//码流存储位置（DIP、EC、IPS）

        /// <summary>
        /// Starts true and is independent of PrevewStreamType: setting one does not update the
        /// other.
        /// </summary>
        private bool _isMainStream = true;

        /// <summary>
        /// Both lists start null, not empty, so readers must check for null before enumerating;
        /// assigning a new list raises RecSegmentList or RecPlanList, but adding to or removing
        /// from the existing list raises nothing.
        /// </summary>
        private List<CommonDef> _recSegmentList = null;
        private List<CommonDef> _recPlanList = null;

        #region 窗口信息
        /// <summary>
        /// 摄像头昵称
        /// </summary>
        public string CameraName
        {
            get { return _cameraName; }
            set
            {
                _cameraName = value;
                // The string passed must match the property name exactly; renaming the property
                // without changing it leaves bindings stale.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CameraName"));
            }
        }

        /// <summary>
        /// 摄像头uuid
        /// </summary>
        public string CameraUuid
        {
            get { return _cameraUuid; }
            set
            {
                _cameraUuid = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CameraUuid"));
            }
        }

        /// <summary>
        /// 设备昵称
        /// </summary>
        public string DeviceName
        {
            get { return _deviceName; }
            set
            {
                _deviceName = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DeviceName"));
            }
        }

        /// <summary>
        /// 设备uuid
        /// </summary>
        public string DeviceUuid
        {
            get { return _deviceUuid; }
            set
            {
                _deviceUuid = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DeviceUuid"));
            }
        }

        public string FrameRate
        {
            get { return _frameRate; }
            set
            {
                _frameRate = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FrameRate"));
            }
        }

        public string Resolution
        {
            get { return _resolution; }
            set
            {
                _resolution = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Resolution"));
            }
        }
        /// <summary>
        /// 预览码流类型：主码流、子码流、第三码流
        /// </summary>
        public string PrevewStreamType
        {
            get { return _prevewStreamType; }
            set
            {
                _prevewStreamType = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PrevewStreamType"));
            }
        }

        /// <summary>
        /// 预览码流类型：码流跟踪类型（无、类型1~ 类型5） 
        /// </summary>
        public string PreviewStreamTraceType
        {
            get { return _previewStreamTraceType; }
            set
            {
                _previewStreamTraceType = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PreviewStreamTraceType"));
            }
        }

        /// <summary>
        /// 预览码流类型码流存储位置（DIP、EC、IPS）
        /// </summary>
        public string Location
        {
            get { return _location; }
            set
            {
                _location = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Location"));
            }
        }

        /// <summary>
        /// 窗口是否选中
        /// </summary>
        public bool IsSelected
        {
            // IsSelected and the other handle, flag and index properties below raise no
            // PropertyChanged, so UI bound to them is not told of changes.
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        /// <summary>
        /// 窗口是否正在播放视频
        /// </summary>
        public bool IsPlay
        {
            get { return _isPlay; }
            set { _isPlay = value; }
        }

        /// <summary>
        /// 播放句柄
        /// </summary>
        public int PlayHandle
        {
            get { return _playHandle; }
            set { _playHandle = value; }
        }

        /// <summary>
        /// 查询录像句柄
        /// </summary>
        public int QryRecHandle
        {
            get { return _qryRecHandle; }
            set { _qryRecHandle = value; }
        }

        /// <summary>
        /// 保存的选中窗口句柄
        /// </summary>
        public IntPtr LastSeledWndHande
        {
            get { return _lastSeledWndHande; }
            set { _lastSeledWndHande = value; }
        }

        /// <summary>
        /// 窗口索引
        /// </summary>
        public int WndIndex
        {
            get { return _wndIndex; }
            set { _wndIndex = value; }
        }

        /// <summary>
        /// 是否主码流
        /// </summary>
        public bool IsMainStream
        {
            get { return _isMainStream; }
            set { _isMainStream = value; }
        }

        public List<CommonDef> RecSegmentList
        {
            get { return _recSegmentList; }
            set
            {
                _recSegmentList = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RecSegmentList"));
            }
        }

        public List<CommonDef> RecPlanList
        {
            get { return _recPlanList; }
            set
            {
                _recPlanList = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RecPlanList"));
            }
        }

        public int ILastPtzOperCommand
        {
            get { return _iLastPtzOperCommand; }
            set { _iLastPtzOperCommand = value; }
        }

        public bool IsLastAutoPtzStart
        {
            get { return _isLastAutoPtzStart; }
            set { _isLastAutoPtzStart = value; }
        }

        /// <summary>
        /// Backing fields for the two PTZ properties above, starting at -1 and false; their
        /// position after the properties does not affect their use.
        /// </summary>
        private int _iLastPtzOperCommand = -1;
        private bool _isLastAutoPtzStart = false;
        #endregion 窗口信息

        #region 实现INotifyPropertyChanged事件

        /// <summary>
        /// Raised by the notifying setters; it is null while no handler is attached, and the ?.
        /// invocation then does nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion 实现INotifyPropertyChanged事件
    }
}
