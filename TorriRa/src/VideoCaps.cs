/*
 * Wraps one session on a video platform that is reached through InterfaceDef. Login initializes
 * the platform and logs in, registers event and status listeners, pages control units, regions,
 * devices and cameras into four dictionaries keyed by UUID, and starts one worker thread.
 * GetNodeList turns those dictionaries into a VideoNode tree. Each preview and playback window
 * handle owns a DisplayInfo entry in _previewInfoDic or _playbackInfoDic. VideoView, ChangeView
 * and Btn_Event select windows and start, stop, seek or re-speed streams, mostly on background
 * threads, with ReaderWriterLocks around the window maps and the selected handles. Dispose stops
 * running streams, drains the worker with a null task and logs out.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;


namespace TorriRa
{
    /// <summary>
    /// Login fills the window maps and caches that the other public methods read, and Dispose ends
    /// the session and closes the worker's wait handle. Login therefore comes first and Dispose
    /// comes last.
    /// </summary>
    public class VideoCaps : IDisposable
    {
        #region Local constants

        //Block to represent the constant

        const int MAX_PAGE_SIZE = 800;  //Pagination
        /// <summary>
        /// Timeout in milliseconds passed to every ReaderWriterLock acquire in this class. If a
        /// lock is not obtained within 30 seconds, ReaderWriterLock throws an ApplicationException
        /// instead of returning.
        /// </summary>
        const int MAX_LOCK_TIME = 30000;  //Maximum lock time
        const int MAX_ANALOG_TALK_NUM = 50000; //The maximum number of analog device Intercom info

        /// <summary>
        /// Btn_Event splits button ids on this value. Ids up to 1000 act on the selected preview
        /// window, and larger ids act on the selected playback window.
        /// </summary>
        const int MAX_PREVIEW_ID = 1000; //Preview with the largest ID

        const int MAX_LISTVIEW_RECORD_SIZE = 100;  //Maximum list view

        /// <summary>
        /// Node kinds passed to GetNodeList as iNodeType and copied into each VideoNode's Level.
        /// </summary>
        const int NODE_ROOT = 0;
        const int NODE_CTRLUNIT = 1;
        const int NODE_REGION = 2;
        const int NODE_CAMERA = 3;
        const int NODE_LOCATION = 4;
        const int NODE_DEVICE = 5;

        #endregion

        #region

        #region Define the initialization parameters

        /// <summary>
        /// Connection settings stored by the constructor and read only by Login. Changing them
        /// after Login does not affect the open session.
        /// </summary>
        private string _zpmgIp;
        private int _zpmgPort;
        private string _zpmgUser;
        private string _zpmgPasswd;

        /// <summary>
        /// Window handles given to the constructor, and the keys InitPrevievDic uses for the window
        /// maps. A handle listed twice keeps the later index. Methods that start or stop streams
        /// reject IntPtr.Zero.
        /// </summary>
        private IntPtr[] _zpmgPreWnd;
        private IntPtr[] _zpmgBackWnd;

        public string ZPMG_IP
        {
            get { return _zpmgIp; }
            set { _zpmgIp = value; }
        }

        public int ZPMG_Port
        {
            get { return _zpmgPort; }
            set { _zpmgPort = value; }
        }

        public string ZPMG_User
        {
            get { return _zpmgUser; }
            set { _zpmgUser = value; }
        }

        public string ZPMG_Passwd
        {
            get { return _zpmgPasswd; }
            set { _zpmgPasswd = value; }
        }

        public IntPtr[] ZPMG_PreWnd
        {
            get { return _zpmgPreWnd; }
            set { _zpmgPreWnd = value; }
        }

        public IntPtr[] ZPMG_BackWnd
        {
            get { return _zpmgBackWnd; }
            set { _zpmgBackWnd = value; }
        }

        #endregion

        #region auxiliary events

        /// <summary>
        /// Backing delegate for PlayResult. NodeDoubleClick_Preview invokes it directly after a
        /// preview start with 0, the new play handle (-1 on failure) and the window. That method
        /// runs on the worker thread or on a thread VideoView starts, so handlers run off the
        /// caller's thread.
        /// </summary>
        private DelegateDef.PlayMsgCallBack _PlayResult;

        public event DelegateDef.PlayMsgCallBack PlayResult
        {
            add { _PlayResult += value; }
            remove { _PlayResult -= value; }
        }

        /// <summary>
        /// Raised with RecPlan when a playback start finds at least one record plan for the camera.
        /// </summary>
        private VideoRecPlanCallBack _VideoRecPlan;

        public event VideoRecPlanCallBack VideoRecPlan
        {
            add { _VideoRecPlan += value; }
            remove { _VideoRecPlan -= value; }
        }

        /// <summary>
        /// Raised with RecSegment once a record query has returned a handle, whether or not
        /// playback then starts.
        /// </summary>
        private VideoRecSegmentCallBack _VideoRecSegment;

        public event VideoRecSegmentCallBack VideoRecSegment
        {
            add { _VideoRecSegment += value; }
            remove { _VideoRecSegment -= value; }
        }

        /// <summary>
        /// Raised by StopPreview after a preview has stopped and its window entry has been reset.
        /// The preview writer lock is still held at that point.
        /// </summary>
        private EventHandler _OnStop;
        public event EventHandler OnStop
        {
            add { _OnStop += value; }
            remove { _OnStop -= value; }
        }

        #endregion

        #region GUI attribute


        /// <summary>
        /// Search range that btn_QryRecord reads on every record query. The constructor sets it to
        /// run from midnight two days back until the moment of construction.
        /// </summary>
        private DateTime _recSearchStartTime;

        public DateTime RecSearchStartTime
        {
            get { return _recSearchStartTime; }
            set { _recSearchStartTime = value; }
        }

        private DateTime _recSearchEndTime;

        public DateTime RecSearchEndTime
        {
            get { return _recSearchEndTime; }
            set { _recSearchEndTime = value; }
        }

 

        /// <summary>
        /// RecPlan and RecSegment hold the plan and segment lists from the most recent playback
        /// start in NodeDoubleClick_Preview.
        /// </summary>
        private List<BindClassDef.CommonDef> _recPlan;

        public List<BindClassDef.CommonDef> RecPlan
        {
            get { return _recPlan; }
            set { _recPlan = value; }
        }

        private List<BindClassDef.CommonDef> _recSegment;

        public List<BindClassDef.CommonDef> RecSegment
        {
            get { return _recSegment; }
            set { _recSegment = value; }
        }

        /// <summary>
        /// Root nodes built by GetNodeList. Each NODE_ROOT call appends one more root, so clear
        /// this list before rebuilding the tree.
        /// </summary>
        private List<VideoNode> _viewNodes;

        public List<VideoNode> ViewNodes
        {
            get { return _viewNodes; }
            set { _viewNodes = value; }
        }

        #endregion

        #region GUI selection

        /// <summary>
        /// Before CameraClick_PreviewUpdateInfo changes a selection, ChangeView copies the current
        /// selection of the group being switched into this field. VideoView compares it with the
        /// selected preview window to choose between the worker queue and a new thread.
        /// </summary>
        private IntPtr _pLastPreviewWndHandle;

        public IntPtr PLastPreviewWndHandle
        {
            get { return _pLastPreviewWndHandle; }
            set { _pLastPreviewWndHandle = value; }
        }

        /// <summary>
        /// Currently selected preview window. InitPrevievDic starts it at the first handle, and
        /// CameraClick_PreviewUpdateInfo changes it under _wrPreviewWndHandleLock.
        /// </summary>
        private IntPtr _pSeledPreviewWndHandle;

        public IntPtr PSeledPreviewWndHandle
        {
            get { return _pSeledPreviewWndHandle; }
            set { _pSeledPreviewWndHandle = value; }
        }

        private IntPtr _pSeledPlaybackWndHandle;

        public IntPtr PSeledPlaybackWndHandle
        {
            get { return _pSeledPlaybackWndHandle; }
            set { _pSeledPlaybackWndHandle = value; }
        }

        /// <summary>
        /// DisplayInfo last published for the selected preview window, set from several threads. It
        /// is often the same object that sits in _previewInfoDic, so later in-place changes to that
        /// entry show through this property.
        /// </summary>
        private BindClassDef.DisplayInfo _PreviewDisplayInfo;

        public BindClassDef.DisplayInfo PreviewDisplayInfo
        {
            get { return _PreviewDisplayInfo; }
            set { _PreviewDisplayInfo = value; }
        }

        /// <summary>
        /// Playback counterpart of PreviewDisplayInfo. NodeDoubleClick_Preview,
        /// Dispatcher_btnClicked and btn_PlayCtrl set it, and UpdateVideoDetail sets it for the
        /// selected playback window.
        /// </summary>
        private BindClassDef.DisplayInfo _PlaybackDisplayInfo;

        public BindClassDef.DisplayInfo PlaybackDisplayInfo
        {
            get { return _PlaybackDisplayInfo; }
            set { _PlaybackDisplayInfo = value; }
        }

        #endregion

        #endregion

        #region Local variables

        /// <summary>
        /// The callbacks are kept in fields so the delegates stay reachable for this instance's
        /// lifetime after they are handed to InterfaceDef. InitDelegates fills them during Login,
        /// before any stream can start.
        /// </summary>
        private DelegateDef.EventCallBack _OnEvent = null; 		//Event callback function
        private DelegateDef.ResourseStatusChgCallBack _OnStatus = null; //Device status change callback function

        private DelegateDef.StreamCallBack _OnPreviewStreamCallBack = null; 		//Preview stream callback function
        private DelegateDef.StreamCallBack _OnPlaybackStreamCallBack = null; 		//Playback stream callback function

        private DelegateDef.DecodedDataCallBack _OnPreviewDecodedDataCallBack = null; 	//Preview decoded data callback function
        private DelegateDef.DecodedDataCallBack _OnPlaybackDecodedDataCallBack = null;	//Playback decoded data callback function

        private DelegateDef.PlayMsgCallBack _OnPreviewMsgCallBack = null; 		//Preview message callback function
        private DelegateDef.PlayMsgCallBack _OnPlaybackMsgCallBack = null;  		//Playback message callback function

        /// <summary>
        /// Single long-lived thread that runs Work. Login starts it and Dispose joins it. It stays
        /// null when Login failed or was never called.
        /// </summary>
        private Thread _worker;

        /// <summary>
        /// Caches filled by the GetAll methods and keyed by each record's UUID. A later record with
        /// the same UUID replaces the earlier one.
        /// </summary>
        private Dictionary<string, StructDataDef.stCtrlUnit> _ctrlUnitDic =
            new Dictionary<string, StructDataDef.stCtrlUnit>(); //Control center

        private Dictionary<string, StructDataDef.stRegion> _regionDic =
            new Dictionary<string, StructDataDef.stRegion>(); //region

        private Dictionary<string, StructDataDef.stDevice> _deviceDic =
            new Dictionary<string, StructDataDef.stDevice>(); //device

        private Dictionary<string, StructDataDef.stCamera> _cameraDic =
            new Dictionary<string, StructDataDef.stCamera>(); //Monitoring point

        /// <summary>
        /// Smallest iUpdateTime seen over all pages of the last complete load. When a load fails,
        /// the old value is kept.
        /// </summary>
        private long _ctrlUnitLastUpdateTime = 0;   //Control Center Update Time
        private long _regionLastUpdateTime = 0; //Regional update time
        private long _deviceLastUpdateTime = 0; //Equipment Update Time
        private long _cameraLastUpdateTime = 0; //Monitoring point update time

        /// <summary>
        /// Set by SetPlayMode and read by VideoView: 1 makes VideoView start a preview, and 0 makes
        /// it start a playback.
        /// </summary>
        private int g_iPlayModeTag = 1; // 1-->Preview;0-->playback

        /// <summary>
        /// Last search range as converted by _valueConvertor.DateTimeConvert in btn_QryRecord. Both
        /// values stay -1 until the first query.
        /// </summary>
        private long g_i64RecSearchStartTime = -1;    //recording search start time
        private long g_i64RecSearchEndTime = -1;    //Recording search end time


        /// <summary>
        /// True until Login succeeds and true again after Dispose. While it is true,
        /// UpdateVideoDetail changes nothing and UpdateVideoDetailThread skips its log entry.
        /// </summary>
        private bool IsDisposed = true;

        private IntPtr _pPrevewOpenVolueWndHandle = IntPtr.Zero;
        private IntPtr _pPlaybackOpenVolueWndHandle = IntPtr.Zero;
        /// <summary>
        /// Index of the last selected window in each group. The starting values 1 and 11 match the
        /// WndIndex that InitPrevievDic gives the first preview window and the first playback
        /// window.
        /// </summary>
        private int _iLastPreviewSeledWndIndex = 1;
        private int _iLastPlaybackSeledWndIndex = 11;

        /// <summary>
        /// Work queue for the worker thread. _tasks is only touched under _locker. _wh is an
        /// auto-reset event that EnqueueTask sets after each enqueue so Work wakes up. A null entry
        /// tells Work to return.
        /// </summary>
        Queue<BindClassDef.ThreadParam> _tasks = new Queue<BindClassDef.ThreadParam>();
        readonly object _locker = new object();
        EventWaitHandle _wh = new AutoResetEvent(false);

        /// <summary>
        /// One DisplayInfo per window handle, created in InitPrevievDic. Later code replaces or
        /// mutates existing values but never adds keys, so a handle that was not in ZPMG_PreWnd or
        /// ZPMG_BackWnd at Login is never found.
        /// </summary>
        Dictionary<IntPtr, BindClassDef.DisplayInfo> _previewInfoDic = new Dictionary<IntPtr, BindClassDef.DisplayInfo>();
        Dictionary<IntPtr, BindClassDef.DisplayInfo> _playbackInfoDic = new Dictionary<IntPtr, BindClassDef.DisplayInfo>();

        /// <summary>
        /// The two map locks are taken around reads and writes of the window maps. The two handle
        /// locks are taken around changes of the selected handles. UpdateVideoDetail holds a map
        /// lock while it takes the matching handle lock, so new code that holds a handle lock
        /// should not then wait on a map lock.
        /// </summary>
        private ReaderWriterLock _wrPreviewLock = new ReaderWriterLock();
        private ReaderWriterLock _wrPlaybackLock = new ReaderWriterLock();

        private ReaderWriterLock _wrPreviewWndHandleLock = new ReaderWriterLock();
        private ReaderWriterLock _wrPlaybackWndHandleLock = new ReaderWriterLock();

        private ValueConvert _valueConvertor = new ValueConvert();
        #endregion

        #region Method

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ip">platform ip</param>
        /// <param name="port">platform port</param>
        /// <param name="userName">username</param>
        /// <param name="password">Password</param>
        /// <param name="previewWndHandles">Arrays of preview window handles</param>
        /// <param name="backWndHandles">Array of playback window handles</param>
        public VideoCaps(string ip, int port, string userName, string password, IntPtr[] previewWndHandles,
            IntPtr[] backWndHandles)
        {
            ZPMG_IP = ip;
            ZPMG_Port = port;
            ZPMG_User = userName;
            ZPMG_Passwd = password;
            ZPMG_PreWnd = previewWndHandles;
            ZPMG_BackWnd = backWndHandles;

            ViewNodes = new List<VideoNode>();

            // Now is read twice, so the end time can be slightly later than the start's date base.
            DateTime startTime = DateTime.Now;
            startTime = startTime.Date;  //Obtain the start time of the date, for example: 2014-02-02 00:00:00  

            // Example: for an instance constructed at 15:30, the search range runs from 00:00 two
            // days earlier up to 15:30 today.
            RecSearchStartTime = startTime.AddDays(-2);
            RecSearchEndTime = DateTime.Now;

            RecPlan = new List<BindClassDef.CommonDef>();
            RecSegment = new List<BindClassDef.CommonDef>();
        }

        #region the private method

        /// <summary>
        /// Called only from Login, so each Login attempt initializes the platform again before it
        /// logs in.
        /// </summary>
        private void Init()
        {
            //Platform initialization
            InterfaceDef.ISMS_Init();
        }

        /// <summary>
        /// Returns false on a non-zero login result, without building any state or starting the
        /// worker. A failed cache load is only logged and leaves that cache empty, and Login still
        /// returns true.
        /// </summary>
        public bool Login()
        {
            Init();
            int iRes = InterfaceDef.ISMS_Login(ZPMG_IP, ZPMG_Port, ZPMG_User, ZPMG_Passwd);
            if (iRes != 0) { return false; }
            else
            {
                // Order matters here. The window maps and callback delegates must exist before the
                // worker can start a stream. The caches must be loaded before GetNodeList has
                // anything to show.
                InitPrevievDic();
                InitDelegates();
                GetAllCtrlUnit();
                GetAllRegion();
                GetAllDevice();
                GetAllCamera();

                 // The worker is started last, and IsDisposed is cleared only after it is running.
                 _worker = new Thread(Work);

                _worker.Start();

                IsDisposed = false;
                return true;
            }
        }

        /// <summary>
        /// Initialize the Preview Dictionary
        /// </summary>
        private void InitPrevievDic()
        {
            // Selects the first preview window, and sets the last handle equal to it so the first
            // VideoView goes through the worker queue. With an empty array nothing is selected,
            // the handle stays IntPtr.Zero, and VideoView returns null.
            if (ZPMG_PreWnd.Length > 0)
            {
                _pSeledPreviewWndHandle = ZPMG_PreWnd[0];
                _pLastPreviewWndHandle = _pSeledPreviewWndHandle;
            }

            for (int i = 0; i < ZPMG_PreWnd.Length; i++)
            {
                // Preview windows get WndIndex 1, 2, 3 and onward in array order, and only the
                // first is marked selected.
                _previewInfoDic[ZPMG_PreWnd[i]] = new BindClassDef.DisplayInfo();
                if (i == 0)
                    _previewInfoDic[ZPMG_PreWnd[i]].IsSelected = true;
                _previewInfoDic[ZPMG_PreWnd[i]].WndIndex = i + 1;
            }

            // Only the selected playback handle is set here. Playback has no separate last handle,
            // and VideoView compares only preview handles.
            if (ZPMG_BackWnd.Length > 0)
            {
                _pSeledPlaybackWndHandle = ZPMG_BackWnd[0];
            }

            for (int i = 0; i < ZPMG_BackWnd.Length; i++)
            {
                _playbackInfoDic[ZPMG_BackWnd[i]] = new BindClassDef.DisplayInfo();
                if (i == 0)
                    _playbackInfoDic[ZPMG_BackWnd[i]].IsSelected = true;

                // Playback windows are numbered from 11. With three playback windows the indices
                // are 11, 12 and 13. ChangeView treats any index above 10 as playback, so this
                // split only holds while there are at most ten preview windows.
                _playbackInfoDic[ZPMG_BackWnd[i]].WndIndex = 11 + i;
            }
        }

        //Initialization delegate
        private void InitDelegates()
        {
            _OnEvent = OnEventCallBack;
            _OnStatus = OnStatusCallBack;
            _OnPreviewStreamCallBack = OnPreviewCallBack;
            _OnPlaybackStreamCallBack = OnPlaybackCallBack;
            _OnPreviewDecodedDataCallBack = OnPreviewDecodedDataCallBack;
            _OnPlaybackDecodedDataCallBack = OnPlaybackDecodedDataCallBack;
            _OnPreviewMsgCallBack = OnPreviewMsgCallBack;
            _OnPlaybackMsgCallBack = OnPlaybackMsgCallBack;

            // Each subscription is timed with Environment.TickCount and logged with its result. A
            // failed subscription does not stop Login.
            int iStartTime = Environment.TickCount;
            int iRes = InterfaceDef.ISMS_StartListenEvent(_OnEvent, new IntPtr(0));
            int iWasteTime = Environment.TickCount - iStartTime;
            bool Success = (0 == iRes);
            InsertOperLogInfo("ISMS_StartListenEvent",
                string.Format("订阅报警事件{0}，耗时{1}毫秒", Success ? "成功" : "失败", iWasteTime),
                Success ? 0 : InterfaceDef.ISMS_GetLastError());

            iStartTime = Environment.TickCount;
            iRes = InterfaceDef.ISMS_StartListenResourceStatus(_OnStatus, new IntPtr(0));
            iWasteTime = Environment.TickCount - iStartTime;
            Success = (0 == iRes);
            InsertOperLogInfo("ISMS_StartListenResourceStatus",
                string.Format("订阅变更编码设备、监控点状态消息{0}，耗时{1}毫秒", Success ? "成功" : "失败", iWasteTime),
                Success ? 0 : InterfaceDef.ISMS_GetLastError());
        }

        //Get all source control center
        private void GetAllCtrlUnit()
        {
            // Pages through control units until a page comes back with no rows or with a page
            // number other than the one asked for. Example: with 1,700 units and 800 rows per
            // page, pages 1 and 2 give 800 each and page 3 gives 100. The loop then ends if page 4
            // returns no rows or a different page number.
            StructDataDef.stPageReq PageReq = new StructDataDef.stPageReq();
            StructDataDef.stPageRsp PageRsp = new StructDataDef.stPageRsp();
            int iPageNo = 1;
            long qryTimestamp = 0;
            int iStructSize = Marshal.SizeOf(typeof (StructDataDef.stCtrlUnit));
            int iPageSize = MAX_PAGE_SIZE*iStructSize;
            while (true)
            {
                // A fresh buffer is allocated for every page and zeroed one byte at a time before
                // the call. It is freed on each exit path of the iteration.
                IntPtr pBuffer = Marshal.AllocHGlobal(iPageSize);

                for (int i = 0; i < iPageSize; i++)
                {
                    Marshal.WriteByte(pBuffer, i, 0);
                }

                PageReq.iPageNo = iPageNo;
                PageReq.iPageRows = MAX_PAGE_SIZE;

                int iStartTime = Environment.TickCount;
                int iRes = InterfaceDef.ISMS_GetCtrlUnitInfo(ref PageReq, ref PageRsp, pBuffer);
                int iWasteTime = Environment.TickCount - iStartTime;

                bool Success = (iRes == 0);
                string InsertInfo = Success
                                        ? string.Format("共有{0}页记录，获取第{1}页成功，该页有{2}条记录，耗时{3}毫秒", PageRsp.iTotalPage,
                                                        iPageNo, PageRsp.iRealRows,iWasteTime)
                                        : string.Format(
                                            "全量获取第{0}页控制中心失败，耗时{1}毫秒",
                                            iPageNo,iWasteTime);
                if (!Success)
                {
                    InsertOperLogInfo("ISMS_GetCtrlUnitInfo", InsertInfo,
                                                    Success ? 0 : InterfaceDef.ISMS_GetLastError());
                    Marshal.FreeHGlobal(pBuffer);

                    // A failure clears the whole cache, dropping rows from earlier pages. The
                    // return also skips the timestamp update, so _ctrlUnitLastUpdateTime keeps its
                    // old value.
                    if (_ctrlUnitDic.Count > 0)
                    {
                        _ctrlUnitDic.Clear();
                    }

                    return;
                }

                // Stop condition. The buffer is freed before break because the free at the end of
                // the loop is skipped.
                if (PageRsp.iRealRows == 0 || PageRsp.iPageNo != PageReq.iPageNo)
                {
                    Marshal.FreeHGlobal(pBuffer);
                    break;
                }

                // Keeps the smallest iUpdateTime over all pages. For example, page times 500, 300
                // and 400 leave 300 in qryTimestamp.
                if (1 == iPageNo)
                {
                    qryTimestamp = PageRsp.iUpdateTime;
                }
                else
                {
                    if (qryTimestamp > PageRsp.iUpdateTime)
                    {
                        qryTimestamp = PageRsp.iUpdateTime;
                    }
                }

                InsertOperLogInfo("ISMS_GetCtrlUnitInfo", InsertInfo, Success ? 0 : InterfaceDef.ISMS_GetLastError());

                IntPtr head = pBuffer;
                // Reads iRealRows records laid back to back, stepping by Marshal.SizeOf of
                // stCtrlUnit. The struct's marshalled layout must therefore match the records the
                // platform writes.
                for (int i = 0; i < PageRsp.iRealRows; i++)
                {
                    StructDataDef.stCtrlUnit item =
                        (StructDataDef.stCtrlUnit) Marshal.PtrToStructure(head, typeof (StructDataDef.stCtrlUnit));
                    _ctrlUnitDic[item.szCtrlUnitUuid] = item;
                    head = IntPtr.Add(head, iStructSize);
                }


                iPageNo++;
                Marshal.FreeHGlobal(pBuffer);
            }

            _ctrlUnitLastUpdateTime = qryTimestamp;
        }

        //Get all regional
        private void GetAllRegion()
        {
            // Same paging, stop and failure rules as GetAllCtrlUnit, applied to regions. This
            // method does not time the platform call.
            StructDataDef.stPageReq PageReq = new StructDataDef.stPageReq();
            StructDataDef.stPageRsp PageRsp = new StructDataDef.stPageRsp();
            int iPageNo = 1;
            long qryTimestamp = 0;
            int iStructSize = Marshal.SizeOf(typeof (StructDataDef.stRegion));
            int iPageSize = MAX_PAGE_SIZE*iStructSize;
            while (true)
            {
                IntPtr pBuffer = Marshal.AllocHGlobal(iPageSize);

                for (int i = 0; i < iPageSize; i++)
                {
                    Marshal.WriteByte(pBuffer, i, 0);
                }

                PageReq.iPageNo = iPageNo;
                PageReq.iPageRows = MAX_PAGE_SIZE;

                int iRes = InterfaceDef.ISMS_GetRegionInfo(ref PageReq, ref PageRsp, pBuffer);

                bool Success = (iRes == 0);
                string InsertInfo = Success
                                        ? string.Format("共有{0}页记录，获取第{1}页成功，该页有{2}条记录",
                                                        PageRsp.iTotalPage,
                                                        iPageNo, PageRsp.iRealRows)
                                        : string.Format(
                                            "全量获取第{0}页区域失败",
                                            iPageNo);
                if (!Success)
                {
                    InsertOperLogInfo("ISMS_GetRegionInfo", InsertInfo,
                                                    Success ? 0 : InterfaceDef.ISMS_GetLastError());
                    Marshal.FreeHGlobal(pBuffer);

                    if (_regionDic.Count > 0)
                    {
                        _regionDic.Clear();
                    }

                    return;
                }

                if (PageRsp.iRealRows == 0 || PageRsp.iPageNo != PageReq.iPageNo)
                {
                    Marshal.FreeHGlobal(pBuffer);
                    break;
                }

                if (1 == iPageNo)
                {
                    qryTimestamp = PageRsp.iUpdateTime;
                }
                else
                {
                    if (qryTimestamp > PageRsp.iUpdateTime)
                    {
                        qryTimestamp = PageRsp.iUpdateTime;
                    }
                }

                InsertOperLogInfo("ISMS_GetRegionInfo", InsertInfo, Success ? 0 : InterfaceDef.ISMS_GetLastError());

                IntPtr head = pBuffer;
                for (int i = 0; i < PageRsp.iRealRows; i++)
                {
                    StructDataDef.stRegion item =
                        (StructDataDef.stRegion) Marshal.PtrToStructure(head, typeof (StructDataDef.stRegion));
                    // Regions are keyed by szRegionUuid. GetRegionByParentUuid later groups them
                    // by parent control unit or by parent region.
                    _regionDic[item.szRegionUuid] = item;
                    head = IntPtr.Add(head, iStructSize);
                }


                iPageNo++;
                Marshal.FreeHGlobal(pBuffer);
            }

            _regionLastUpdateTime = qryTimestamp;
        }

        //Get all the device
        private void GetAllDevice()
        {
            // Same paging, stop and failure rules as GetAllCtrlUnit, applied to devices, with the
            // call time logged.
            StructDataDef.stPageReq PageReq = new StructDataDef.stPageReq();
            StructDataDef.stPageRsp PageRsp = new StructDataDef.stPageRsp();
            int iPageNo = 1;
            long qryTimestamp = 0;
            int iStructSize = Marshal.SizeOf(typeof (StructDataDef.stDevice));
            int iPageSize = MAX_PAGE_SIZE*iStructSize;
            while (true)
            {
                IntPtr pBuffer = Marshal.AllocHGlobal(iPageSize);

                for (int i = 0; i < iPageSize; i++)
                {
                    Marshal.WriteByte(pBuffer, i, 0);
                }

                PageReq.iPageNo = iPageNo;
                PageReq.iPageRows = MAX_PAGE_SIZE;

                int iStartTime = Environment.TickCount;
                int iRes = InterfaceDef.ISMS_GetVideoDeviceInfo(ref PageReq, ref PageRsp, pBuffer);
                int iWasteTime = Environment.TickCount - iStartTime;

                bool Success = (iRes == 0);
                string InsertInfo = Success
                                        ? string.Format("共有{0}页记录，获取第{1}页成功，该页有{2}条记录，耗时{3}毫秒",
                                                        PageRsp.iTotalPage,
                                                        iPageNo, PageRsp.iRealRows,iWasteTime)
                                        : string.Format(
                                            "全量获取第{0}页设备失败，耗时{1}毫秒",
                                            iPageNo,iWasteTime);
                if (!Success)
                {
                    InsertOperLogInfo("ISMS_GetVideoDeviceInfo", InsertInfo,
                                                    Success ? 0 : InterfaceDef.ISMS_GetLastError());
                    Marshal.FreeHGlobal(pBuffer);

                    if (_deviceDic.Count > 0)
                    {
                        _deviceDic.Clear();
                    }

                    return;
                }

                if (PageRsp.iRealRows == 0 || PageRsp.iPageNo != PageReq.iPageNo)
                {
                    Marshal.FreeHGlobal(pBuffer);
                    break;
                }

                if (1 == iPageNo)
                {
                    qryTimestamp = PageRsp.iUpdateTime;
                }
                else
                {
                    if (qryTimestamp > PageRsp.iUpdateTime)
                    {
                        qryTimestamp = PageRsp.iUpdateTime;
                    }
                }

                InsertOperLogInfo("ISMS_GetVideoDeviceInfo", InsertInfo, Success ? 0 : InterfaceDef.ISMS_GetLastError());

                IntPtr head = pBuffer;
                for (int i = 0; i < PageRsp.iRealRows; i++)
                {
                    StructDataDef.stDevice item =
                        (StructDataDef.stDevice) Marshal.PtrToStructure(head, typeof (StructDataDef.stDevice));
                    // Devices are keyed by szDeviceUuid. GetDeviceByParentUuid later hangs them
                    // under control units by szCtrlUnitUuid.
                    _deviceDic[item.szDeviceUuid] = item;
                    head = IntPtr.Add(head, iStructSize);
                }


                iPageNo++;
                Marshal.FreeHGlobal(pBuffer);
            }

            _deviceLastUpdateTime = qryTimestamp;
        }

        //Get all camera
        private void GetAllCamera()
        {
            // Same paging, stop and failure rules as GetAllCtrlUnit, applied to cameras.
            StructDataDef.stPageReq PageReq = new StructDataDef.stPageReq();
            StructDataDef.stPageRsp PageRsp = new StructDataDef.stPageRsp();
            int iPageNo = 1;
            long qryTimestamp = 0;
            int iStructSize = Marshal.SizeOf(typeof (StructDataDef.stCamera));
            int iPageSize = MAX_PAGE_SIZE*iStructSize;
            while (true)
            {
                IntPtr pBuffer = Marshal.AllocHGlobal(iPageSize);

                for (int i = 0; i < iPageSize; i++)
                {
                    Marshal.WriteByte(pBuffer, i, 0);
                }

                PageReq.iPageNo = iPageNo;
                PageReq.iPageRows = MAX_PAGE_SIZE;

                int iStartTime = Environment.TickCount;
                int iRes = InterfaceDef.ISMS_GetCameraInfo(ref PageReq, ref PageRsp, pBuffer);
                int iWasteTime = Environment.TickCount - iStartTime;

                bool Success = (iRes == 0);
                string InsertInfo = Success
                                        ? string.Format("共有{0}页记录，获取第{1}页成功，该页有{2}条记录，耗时{3}毫秒",
                                                        PageRsp.iTotalPage,
                                                        iPageNo, PageRsp.iRealRows,iWasteTime)
                                        : string.Format(
                                            "全量获取第{0}页设备失败，耗时{1}毫秒",
                                            iPageNo,iWasteTime);
                if (!Success)
                {
                    InsertOperLogInfo("ISMS_GetCameraInfo", InsertInfo,
                                                    Success ? 0 : InterfaceDef.ISMS_GetLastError());
                    Marshal.FreeHGlobal(pBuffer);

                    if (_cameraDic.Count > 0)
                    {
                        _cameraDic.Clear();
                    }

                    return;
                }

                if (PageRsp.iRealRows == 0 || PageRsp.iPageNo != PageReq.iPageNo)
                {
                    Marshal.FreeHGlobal(pBuffer);
                    break;
                }

                if (1 == iPageNo)
                {
                    qryTimestamp = PageRsp.iUpdateTime;
                }
                else
                {
                    if (qryTimestamp > PageRsp.iUpdateTime)
                    {
                        qryTimestamp = PageRsp.iUpdateTime;
                    }
                }

                InsertOperLogInfo("ISMS_GetCameraInfo", InsertInfo, Success ? 0 : InterfaceDef.ISMS_GetLastError());

                IntPtr head = pBuffer;
                for (int i = 0; i < PageRsp.iRealRows; i++)
                {
                    StructDataDef.stCamera item =
                        (StructDataDef.stCamera) Marshal.PtrToStructure(head, typeof (StructDataDef.stCamera));
                    // Cameras are keyed by szCameraUuid. GetCameraByParentUuid later groups them
                    // under regions by szRegionUuid.
                    _cameraDic[item.szCameraUuid] = item;
                    head = IntPtr.Add(head, iStructSize);
                }


                iPageNo++;
                Marshal.FreeHGlobal(pBuffer);
            }

            _cameraLastUpdateTime = qryTimestamp;
        }

        /// <summary>
        /// Get node information
        /// </summary>
        /// <param name="parentNode"> Preview class node </param>
        /// <param name="szParentNodeUuid"> Node uuid </param>
        /// <param name="bModePreview"> Preview or playback </param>
        /// <param name="iNodeType"> Node type </param>
        /// <param name="bResTree"> Whether resources thereof </param>
        /// <param name="bParentRegion"> Whether the parent is a region node </param>
        public void GetNodeList(VideoNode parentNode, string szParentNodeUuid, int iNodeType = NODE_ROOT,
            bool bModePreview = true, bool bResTree = true, bool bParentRegion = false)
        {
            // Builds the tree recursively from the cached dictionaries, without calling the
            // platform. With bResTree true, a control unit gets its child control units and then
            // its regions, and each region gets its sub-regions and cameras. With bResTree false,
            // a control unit gets its child control units and then its devices.
            switch (iNodeType)
            {
                // Needs exactly one control unit whose parent UUID equals szParentNodeUuid. Zero
                // or several matches print a console message and add nothing. The root is added to
                // ViewNodes rather than to a parent node.
                case NODE_ROOT:
                 List<KeyValuePair<string, StructDataDef.stCtrlUnit>> rootCtrlUnits 
                     = GetCtrlUnitByParentUuid(szParentNodeUuid);

                    if (1 != rootCtrlUnits.Count)
                    {
                        Console.WriteLine("根节点不唯一！");
                        break;
                    }


                    VideoNode rootNode = new VideoNode
                    {
                       IsCurrent = false,
                        Name = rootCtrlUnits[0].Value.szCtrlUnitName,
                        Level = iNodeType,
                        Remark = rootCtrlUnits[0].Value.szCtrlUnitName,

                        Uuid = rootCtrlUnits[0].Value.szCtrlUnitUuid
                    };
                    this.ViewNodes.Add(rootNode);
                    // The root's children are filled by recursive calls with the root as parent:
                    // child control units first, then regions or devices as bResTree selects.
                    GetNodeList(rootNode,
                        rootCtrlUnits[0].Value.szCtrlUnitUuid, NODE_CTRLUNIT, bModePreview, bResTree,
                        false);

                    if (bResTree)
                        GetNodeList(rootNode, rootCtrlUnits[0].Value.szCtrlUnitUuid,
                            NODE_REGION, bModePreview, bResTree, false);
                    else
                        GetNodeList(rootNode, rootCtrlUnits[0].Value.szCtrlUnitUuid,
                            NODE_DEVICE, true, false, false);
                    
                    break;
                // Each child control unit is added under parentNode and expanded the same way as
                // the root. The depth therefore follows the control unit parent chain in the
                // cache.
                case NODE_CTRLUNIT:
                   var ctrlUnits = GetCtrlUnitByParentUuid(szParentNodeUuid);
                    if (ctrlUnits.Count > 0)
                    {
                        foreach (var ctrlUnit in ctrlUnits)
                        {
                             VideoNode item = new VideoNode
                                       {
                                       IsCurrent = false,
                                        Name = ctrlUnit.Value.szCtrlUnitName,
                                        Level = iNodeType,
                                        Remark = ctrlUnit.Value.szCtrlUnitName,
                                        Uuid = ctrlUnit.Key
                                    };

                        parentNode.Nodes.Add(item);

                        /*获取子节点*/
                        GetNodeList(item, ctrlUnit.Key, NODE_CTRLUNIT, bModePreview, bResTree, false);
                        if (bResTree)
                        {
                            GetNodeList(item, ctrlUnit.Key, NODE_REGION, bModePreview, bResTree, false);
                        }
                        else
                        {
                            GetNodeList(item, ctrlUnit.Key, NODE_DEVICE, true, false, false);
                        }

                        
                        
                        }
                    }

                    break;
                // Top-level regions are matched by parent control unit UUID. The recursive calls
                // pass bParentRegion true, so deeper levels match by parent region UUID instead.
                // Each region then gets its cameras, matched by szRegionUuid.
                case NODE_REGION:
                    List<KeyValuePair<string, StructDataDef.stRegion>> Regions = GetRegionByParentUuid(szParentNodeUuid,
                        bParentRegion);
                    if (Regions.Count > 0)
                    {
                       foreach (KeyValuePair<string, StructDataDef.stRegion> region in Regions)
                        {
                            VideoNode item = new VideoNode
                                        {IsCurrent = false,
                                        Name = region.Value.szRegionName,
                                        Level = iNodeType,
                                        Remark = region.Value.szRegionName,
                                        Uuid = region.Key
                                    };
                            parentNode.Nodes.Add(item);

                            /*Get child node*/
                            GetNodeList(item, region.Key, NODE_REGION, true, true, true);
                            GetNodeList(item, region.Key, NODE_CAMERA, true, true, true);
                        } 
                    }
                    break;
                // Devices are leaves: they are matched by szCtrlUnitUuid and added without further
                // recursion.
                case  NODE_DEVICE:
                  List<KeyValuePair<string, StructDataDef.stDevice>> devices = GetDeviceByParentUuid(szParentNodeUuid);
                  if (devices.Count > 0)
                  {
                      foreach (KeyValuePair<string, StructDataDef.stDevice> device in devices)
                        {
                           VideoNode item = new VideoNode
                           {
                               IsCurrent = false,
                               Name = device.Value.szDeviceName,
                               Level = iNodeType,
                               Remark = device.Value.szDeviceName,
                               Uuid = device.Key
                           };
                            parentNode.Nodes.Add(item); 
                        }  
                  }
                    break;
                // Cameras are leaves as well, added under the region whose UUID they carry.
                case  NODE_CAMERA:
                 List<KeyValuePair<string, StructDataDef.stCamera>> cameras = GetCameraByParentUuid(szParentNodeUuid);
                    if (cameras.Count > 0)
                       {
                        foreach (KeyValuePair<string, StructDataDef.stCamera> camera in cameras)
                        {
                          VideoNode item = new VideoNode
                            {
                             IsCurrent = false,
                             Name = camera.Value.szCameraName,
                             Level = iNodeType,
                             Remark = camera.Value.szCameraName,
                             Uuid = camera.Key
                              };
                          parentNode.Nodes.Add(item); 
                        }  
                       }                   
                    break;
            }
        }

         /// <summary>
         /// Each call scans the whole cache, so building the tree scans a cache once per parent
         /// node visited. Children appear in dictionary enumeration order.
         /// </summary>
         private List<KeyValuePair<string, StructDataDef.stCtrlUnit>> GetCtrlUnitByParentUuid(string szParentUuid)
        {
            List<KeyValuePair<string, StructDataDef.stCtrlUnit>> p = new List<KeyValuePair<string,StructDataDef.stCtrlUnit>>();
            foreach (var item in _ctrlUnitDic)
            {
                if (item.Value.szParentCtrlUnitUuid == szParentUuid)
                {
                    p.Add(item);
                }
            }
            return p;
        }

        /// <summary>
        /// bParentRegion picks which parent field is compared: szParentRegionUuid for nested
        /// regions, or szParentCtrlUnitUuid for regions directly under a control unit.
        /// </summary>
        private List<KeyValuePair<string, StructDataDef.stRegion>> GetRegionByParentUuid(string szParentUuid, bool bParentRegion)
        {
            List<KeyValuePair<string, StructDataDef.stRegion>> p = new List<KeyValuePair<string, StructDataDef.stRegion>>();
            foreach (var item in _regionDic)
            {
                if ((bParentRegion ? item.Value.szParentRegionUuid : item.Value.szParentCtrlUnitUuid)
                    == szParentUuid)
                {
                    p.Add(item);
                }
            }
            return p;
        }

        private List<KeyValuePair<string, StructDataDef.stDevice>> GetDeviceByParentUuid(string szParentUuid)
        {
            List<KeyValuePair<string, StructDataDef.stDevice>> p = new List<KeyValuePair<string, StructDataDef.stDevice>>();
            foreach (var item in _deviceDic)
            {
                if (item.Value.szCtrlUnitUuid == szParentUuid)
                {
                    p.Add(item);
                }
            }
            return p;
        }

        private List<KeyValuePair<string, StructDataDef.stCamera>> GetCameraByParentUuid(string szParentUuid)
        {
            List<KeyValuePair<string, StructDataDef.stCamera>> p = new List<KeyValuePair<string, StructDataDef.stCamera>>();
            foreach (var item in _cameraDic)
            {
                if (item.Value.szRegionUuid == szParentUuid)
                {
                    p.Add(item);
                }
            }
            return p;
        }

        #region Callback Function

        private void OnEventCallBack(IntPtr pEvent, IntPtr pUserData)
        {
            
        }

        private void OnStatusCallBack(IntPtr pEvent, IntPtr pUserData)
        {
            
        }

        private void OnPreviewCallBack(int lPlayHandle, EnumDef.streamType enStreamType, IntPtr pArray, int iDataLen, IntPtr pUserData)
        {
            
        }

        private void OnPlaybackCallBack(int lPlayHandle, EnumDef.streamType enStreamType, IntPtr pArray, int iDataLen, IntPtr pUserData)
        {

        }

        private void OnPreviewDecodedDataCallBack(int lPlayHandle, IntPtr pDataArray, int iDataLen, int iWidth, int iHeight,
            int iFrameType, int iTimeStamp, IntPtr pUserData)
        {
            
        }

        private void OnPlaybackDecodedDataCallBack(int lPlayHandle, IntPtr pDataArray, int iDataLen, int iWidth, int iHeight,
            int iFrameType, int iTimeStamp, IntPtr pUserData)
        {

        }

        private void OnPreviewMsgCallBack(int iPlayHandle, int iMsg, IntPtr pUserData)
        {
            // Only messages 1, 2 and 5 are logged, and any other value returns at once. Message 1
            // also triggers a detail refresh with one delayed retry.
            string szMsg = string.Empty;
            switch (iMsg)
            {
                case 1:
                    szMsg = "播放开始";
                    break;
                case 2:
                    szMsg = "播放结束";
                    break;
                case 5:
                    szMsg = "播放停止";
                    break;
                default:
                    return;
            }

            InsertOperLogInfo("OnPreviewMsgCallBack", szMsg, 0);
            if (1 == iMsg)
            {
                UpdateVideoDetail(iPlayHandle, EnumDef.enPlayType.PLAY_TYPE_PREVIEW, true);
            }
        }

        //Playback message callback function
        private void OnPlaybackMsgCallBack(int iPlayHandle, int iMsg, IntPtr pUserData)
        {
            // Same message handling as OnPreviewMsgCallBack, but the refresh targets the playback
            // window map.
            string szMsg = string.Empty;
            switch (iMsg)
            {
                case 1:
                    szMsg = "播放开始";
                    break;
                case 2:
                    szMsg = "播放结束";
                    break;
                case 5:
                    szMsg = "播放停止";
                    break;
                default:
                    return;
            }

            InsertOperLogInfo("OnPlaybackMsgCallBack", szMsg, 0);
            if (1 == iMsg)
            {
                UpdateVideoDetail(iPlayHandle, EnumDef.enPlayType.PLAY_TYPE_PLAYBACK, true);
            }
        }

        /// <summary>
        /// update video details
        /// </summary>
        /// <param name="iPlayHandle">play handle</param>
        /// <param name="playType">play type</param>
        /// <param name="bNeedTry">Whether need to re-query</param>
        private void UpdateVideoDetail(int iPlayHandle, EnumDef.enPlayType playType, bool bNeedTry = false)
        {
            // Queries resolution and frame rate first, outside any lock and even after Dispose. It
            // then runs the update in an Action invoked at once on the same thread. The window is
            // found by matching PlayHandle across the map, and when no entry holds that handle
            // nothing is written. A failed query with bNeedTry true starts one retry thread. The
            // retry calls back with bNeedTry false, so a second failure ends there.
            BindClassDef.VideoDetailParam tmp = new BindClassDef.VideoDetailParam();
            BindClassDef.DisplayInfo _disPlayInfo = GetVideoDetailInfo(iPlayHandle, playType);
            if (!IsDisposed)
                new Action(() =>
                {
                    if (EnumDef.enPlayType.PLAY_TYPE_PREVIEW == playType)
                    {
                        // A writer lock is needed because the matching entry's fields are changed
                        // in place.
                        _wrPreviewLock.AcquireWriterLock(VideoCaps.MAX_LOCK_TIME);
                        IntPtr pWnd = IntPtr.Zero;
                        foreach (var item in _previewInfoDic)
                        {
                            if (null != item.Value && item.Value.PlayHandle == iPlayHandle)
                            {
                                pWnd = item.Key;
                                break;
                            }
                        }

                        if (pWnd != IntPtr.Zero)
                        {
                            _previewInfoDic[pWnd].Resolution = (null != _disPlayInfo)
                                                                   ? _disPlayInfo.Resolution
                                                                   : string.Empty;
                            _previewInfoDic[pWnd].FrameRate = (null != _disPlayInfo)
                                                                  ? _disPlayInfo.FrameRate
                                                                  : string.Empty;
                            // The handle reader lock is taken inside the map writer lock, so the
                            // selected handle cannot change between the check and publishing the
                            // entry.
                            _wrPreviewWndHandleLock.AcquireReaderLock(VideoCaps.MAX_LOCK_TIME);
                            if (_pSeledPreviewWndHandle == pWnd)
                            {
                                PreviewDisplayInfo = _previewInfoDic[pWnd];
                            }
                            _wrPreviewWndHandleLock.ReleaseReaderLock();
                        }


                        // tmp is filled only when the query failed. It carries the handle and play
                        // type to the retry thread.
                        if (null == _disPlayInfo)
                        {
                            tmp.PlayType = EnumDef.enPlayType.PLAY_TYPE_PREVIEW;
                            tmp.iPlayHandle = iPlayHandle;
                        }
                        _wrPreviewLock.ReleaseWriterLock();
                        // The retry thread is started only after the writer lock has been
                        // released.
                        if (null == _disPlayInfo && bNeedTry)
                        {
                            Thread worker = new Thread(UpdateVideoDetailThread);
                            worker.Start(tmp);
                        }
                    }
                    else if (EnumDef.enPlayType.PLAY_TYPE_PLAYBACK == playType)
                    {
                        IntPtr pWnd = IntPtr.Zero;
                        _wrPlaybackLock.AcquireWriterLock(VideoCaps.MAX_LOCK_TIME);
                        foreach (var item in _playbackInfoDic)
                        {
                            if (null != item.Value && item.Value.PlayHandle == iPlayHandle)
                            {
                                pWnd = item.Key;
                                break;
                            }
                        }

                        if (pWnd != IntPtr.Zero)
                        {
                            _playbackInfoDic[pWnd].Resolution = (null != _disPlayInfo)
                                                                    ? _disPlayInfo.Resolution
                                                                    : string.Empty;
                            _playbackInfoDic[pWnd].FrameRate = (null != _disPlayInfo)
                                                                   ? _disPlayInfo.FrameRate
                                                                   : string.Empty;
                            _wrPlaybackWndHandleLock.AcquireReaderLock(VideoCaps.MAX_LOCK_TIME);
                            if (_pSeledPlaybackWndHandle == pWnd)
                            {
                                PlaybackDisplayInfo = _playbackInfoDic[pWnd];
                            }
                            _wrPlaybackWndHandleLock.ReleaseReaderLock(); 
                        }
                        _wrPlaybackLock.ReleaseWriterLock();
                        if (null == _disPlayInfo)
                        {
                            InsertOperLogInfo("PLAY_TYPE_PLAYBACK", "设置播放类型为回放", 0);
                            tmp.PlayType = EnumDef.enPlayType.PLAY_TYPE_PLAYBACK;
                            tmp.iPlayHandle = iPlayHandle;
                        }
                        if (null == _disPlayInfo && bNeedTry)
                        {    
                            Thread worker = new Thread(UpdateVideoDetailThread);
                            worker.Start(tmp);
                        } 
                    }
                }).Invoke();
        }


        /// <summary>
        /// Waits 3 seconds for a preview or 5 seconds for a playback, then makes one more attempt.
        /// After Dispose the log entry is skipped, and UpdateVideoDetail still queries but changes
        /// no entry.
        /// </summary>
        private void UpdateVideoDetailThread(object obj)
        {
            BindClassDef.VideoDetailParam tmp = obj as BindClassDef.VideoDetailParam;
            if (null != tmp)
            {
                Thread.Sleep((EnumDef.enPlayType.PLAY_TYPE_PREVIEW == tmp.PlayType) ? 3000 : 5000);
                if (!IsDisposed)
                {
                    InsertOperLogInfo("UpdateVideoDetailThread", "再次尝试查询视频详情信息", 0);
                }
                UpdateVideoDetail(tmp.iPlayHandle, tmp.PlayType);
            }
        }

        /// <summary>
        /// Gets the video details
        /// </summary>
        /// <param name="iPlayHandle">play handle</param>
        /// <param name="enType">play type</param>
        /// <returns>The resolution and frame rate on success, otherwise null</returns>
        private BindClassDef.DisplayInfo GetVideoDetailInfo(int iPlayHandle, EnumDef.enPlayType enType)
        {
            int iStartTime = 0;
            int iWasteTime = 0;

            bool Success = true;

            // On success, returns a new DisplayInfo holding only Resolution and FrameRate. For
            // example, width 1920 and height 1080 give "1920*1080". Any non-zero result gives
            // null.
            StructDataDef.stVideoDetailInfo videoDetailInfo = new StructDataDef.stVideoDetailInfo();
            iStartTime = Environment.TickCount;
            int iRes = InterfaceDef.ISMS_GetVideoDetailInfo(iPlayHandle, ref videoDetailInfo, enType);
            iWasteTime = Environment.TickCount - iStartTime;
            Success = (0 == iRes);
            InsertOperLogInfo("ISMS_GetVideoDetailInfo", string.Format("获取视频详细信息{0}，耗时{1}毫秒", Success ? "成功" : "失败", iWasteTime),
                Success ? 0 : InterfaceDef.ISMS_GetLastError());
                       
            if (Success)
            {
                return new BindClassDef.DisplayInfo()
                           {
                               Resolution = string.Format("{0}*{1}", videoDetailInfo.iPicWidth,
                                                          videoDetailInfo.iPicHeight),
                               FrameRate = videoDetailInfo.ui64FrameRate.ToString(),
                           };
            }
            else
                return null;
        }

        #endregion

        #region  Called by the GUI interface and module function

        public void SetPlayMode(EnumDef.enThreadOperType playMode)
        {
            // The default value of enThreadOperType selects preview (1), and any other value
            // selects playback (0).
            g_iPlayModeTag = (default(EnumDef.enThreadOperType) == playMode) ? 1 : 0;
        }

        public BindClassDef.DisplayInfo VideoView(string cameraUuid, string cameraName)
        {
            // Returns null without starting anything when no preview window is selected or the
            // selected handle is not in the preview map, even in playback mode. Otherwise it
            // returns the names found by the platform lookup, or null if that lookup failed, while
            // the stream start runs on another thread.
            if (IntPtr.Zero == this._pSeledPreviewWndHandle) return null;

            if (!this._previewInfoDic.ContainsKey(_pSeledPreviewWndHandle))
            {
                return null;
            }
            bool bModePreview = (1 == g_iPlayModeTag);

            BindClassDef.ThreadParam threadParam = new BindClassDef.ThreadParam();
            threadParam.szParam1 = cameraUuid;
            threadParam.szParam2 = cameraName;

            // The mode is read once here, so a SetPlayMode call after this point does not change
            // the queued task.
            threadParam.playType = bModePreview
                                       ? EnumDef.enPlayType.PLAY_TYPE_PREVIEW
                                       : EnumDef.enPlayType.PLAY_TYPE_PLAYBACK;
            // The target window follows the mode: the selected playback window in playback mode,
            // the selected preview window otherwise.
            threadParam.pSeledWndHandle = bModePreview ? _pSeledPreviewWndHandle : _pSeledPlaybackWndHandle;

            // This lookup runs on the calling thread and makes up to two platform calls before the
            // start is handed off. A null result leaves the task's device fields unset.
            var info = GetCommonInfoByCameraUuid(threadParam.szParam1);
            if (null != info)
            {
                threadParam.szParam3 = info.DeviceUuid;
                threadParam.szParam4 = info.DeviceName;
            }

            // Trace: after InitPrevievDic, the selected and last handles are both the first
            // window, so the first VideoView is queued to the worker. After ChangeView moves to
            // another window, the last handle holds the old selection and differs, so that start
            // runs on a new thread.
            if (_pSeledPreviewWndHandle != IntPtr.Zero && _pSeledPreviewWndHandle == _pLastPreviewWndHandle)
            {
                EnqueueTask(threadParam);
            }

            else
            {
                Thread worker = new Thread(NodeDoubleClick_Preview);
                worker.Start(threadParam);
            }
            return info;
        }

        private BindClassDef.DisplayInfo GetCommonInfoByCameraUuid(string szCameraUuid)
        {
            // Falls back in steps. It returns null for an empty UUID or a failed camera query. It
            // returns the camera name and UUID only when the camera has no device UUID or the
            // device query fails. Otherwise it returns all four fields.
            if (null == szCameraUuid || string.Empty == szCameraUuid)
            {
                return null;
            }

            int iStartTime = 0;
            int iWasteTime = 0;
            int iRes = 0;
            bool bSuccess = true;

            //camera information
            StructDataDef.stCamera cameraInfo = new StructDataDef.stCamera();
            iStartTime = Environment.TickCount;
            iRes = InterfaceDef.ISMS_GetCameraInfoByUuid(szCameraUuid, ref cameraInfo);
            iWasteTime = Environment.TickCount - iStartTime;
            bSuccess = (0 == iRes);
            InsertOperLogInfo("ISMS_GetCameraInfoByUuid",
                string.Format("根据监控点UUID查询监控点信息{0}，耗时{1}毫秒", bSuccess ? "成功" : "失败", iWasteTime),
                bSuccess ? 0 : InterfaceDef.ISMS_GetLastError());
            if (!bSuccess)
            {
                return null;
            }

            if (null == cameraInfo.szDeviceUuid || string.Empty == cameraInfo.szDeviceUuid)
            {
                return new BindClassDef.DisplayInfo()
                {
                    CameraName = cameraInfo.szCameraName,
                    CameraUuid = szCameraUuid
                };
            }

            StructDataDef.stDevice deviceInfo = new StructDataDef.stDevice();

            iStartTime = Environment.TickCount;
            iRes = InterfaceDef.ISMS_GetVideoDeviceInfoByUuid(cameraInfo.szDeviceUuid, ref deviceInfo);
            iWasteTime = Environment.TickCount - iStartTime;
            bSuccess = (0 == iRes);
            InsertOperLogInfo("ISMS_GetVideoDeviceInfoByUuid",
                string.Format("根据设备UUID查询设备信息{0}，耗时{1}毫秒", bSuccess ? "成功" : "失败", iWasteTime),
                bSuccess ? 0 : InterfaceDef.ISMS_GetLastError());

                return bSuccess
                       ? new BindClassDef.DisplayInfo()
                             {
                                 CameraUuid = szCameraUuid,
                                 CameraName = cameraInfo.szCameraName,
                                 DeviceName = deviceInfo.szDeviceName,
                                 DeviceUuid = deviceInfo.szDeviceUuid,
                             }
                       : new BindClassDef.DisplayInfo()
                             {
                                 CameraUuid = szCameraUuid,
                                 CameraName = cameraInfo.szCameraName,
                             };
        }



        private void Work()
        {
            // Runs until it dequeues a null task, and blocks on _wh while the queue is empty.
            // Tasks are dequeued under _locker but run outside it, so a slow stream start never
            // blocks EnqueueTask. Tasks run one at a time, in queue order.
            while (true)
            {
                BindClassDef.ThreadParam task = null;

                lock (_locker)
                {
                    if (_tasks.Count > 0)
                    {
                        task = _tasks.Dequeue();
                        if (null == task)
                        {
                            return;
                        }
                    }
                }
                Console.WriteLine("while reached");
                if (task!= null)
                {
                    NodeDoubleClick_Preview(task);
                }
                else
                {
                    Console.WriteLine("WaitOne in Work");
                    _wh.WaitOne();
                    Console.WriteLine("WaitOne OK in Work");
                }
            }
        }

        private void EnqueueTask(BindClassDef.ThreadParam obj)
        {
            // The event is set after the lock is released. A signal that arrives while Work is
            // busy stays set until Work next waits. Work also checks the queue before waiting, so
            // every queued task is picked up.
            lock (_locker)
            {
                _tasks.Enqueue(obj);
            }
            Console.WriteLine("fireEvent in EnqueueTask");
            _wh.Set(); 
        }

        public void Dispose()
        {
            //Preview classification is released

            _wrPreviewLock.AcquireReaderLock(VideoCaps.MAX_LOCK_TIME);
            // Stops each preview whose entry holds a handle above -1. Only a reader lock is taken
            // because the entries are read, not changed, and so they keep their old handles.
            foreach (var item in _previewInfoDic)
            {
                if (item.Key != IntPtr.Zero && item.Value.PlayHandle > -1)
                {
                    InterfaceDef.ISMS_StopPreview(item.Value.PlayHandle);
                }
            }
            _wrPreviewLock.ReleaseReaderLock();

            _wrPlaybackLock.AcquireReaderLock(VideoCaps.MAX_LOCK_TIME);
            // For playback windows, both the play handle and any open record query handle are
            // released.
            foreach (var item in _playbackInfoDic)
            {
                if (item.Key != IntPtr.Zero)
                {
                    if (item.Value.PlayHandle > -1)
                    {
                        InterfaceDef.ISMS_StopPlayback(item.Value.PlayHandle);
                    }

                    if (item.Value.QryRecHandle > -1)
                    {
                        InterfaceDef.ISMS_CloseQueryRecord(item.Value.QryRecHandle);
                    }
                }
            }
            _wrPlaybackLock.ReleaseReaderLock();

            InterfaceDef.ISMS_StopListenResourceStatus();
            InterfaceDef.ISMS_StopListenEvent();

            // The null task goes behind any queued tasks, so the worker finishes those first and
            // then returns. Join waits for that return.
            EnqueueTask(null);
            // No worker exists when Login failed or was never called.
            if (null != _worker)
            {
                _worker.Join();
            }

            // The wait handle is closed only after the worker has exited. Any EnqueueTask after
            // this point would throw ObjectDisposedException from Set.
            _wh.Close();

            // Logout and Fini come last, after the handles have been released and no worker can
            // start a new stream.
            InterfaceDef.ISMS_Logout();
            InterfaceDef.ISMS_Fini();
            
          
            // Marking the instance disposed makes pending UpdateVideoDetail retries skip their map
            // update.
            IsDisposed = true;
        }

        //Start preview or playback of the camera in the selected window
        private void NodeDoubleClick_Preview(object previewParam)
        {
            // Runs on the worker thread or on a thread started by VideoView. A null argument
            // returns at once.
            BindClassDef.ThreadParam threadParam = (BindClassDef.ThreadParam)previewParam;
            if (null == threadParam)
            {
                return;
            }

            IntPtr pSeledWndHandle = threadParam.pSeledWndHandle;
            bool bPrevewModel = (EnumDef.enPlayType.PLAY_TYPE_PREVIEW == threadParam.playType);
            CloseLastPlaySound(bPrevewModel);

            int iStartTime = 0;
            int iWasteTime = 0;
            bool bSuccess = true;
            string szInsertInfo = string.Empty;

            // The entry comes from the map of the task's group. When the window is not in that
            // map, only a DisplayInfo with the camera and device names is published, and nothing
            // starts.
            BindClassDef.DisplayInfo _disPlayInfo = GetPlayInfo(pSeledWndHandle, EnumDef.enPlayType.PLAY_TYPE_PREVIEW == threadParam.playType);
            if (null == _disPlayInfo)
            {
                if (EnumDef.enPlayType.PLAY_TYPE_PREVIEW == threadParam.playType)
                {
                    PreviewDisplayInfo = new BindClassDef.DisplayInfo()
                    {
                        CameraUuid = threadParam.szParam1,
                        CameraName = threadParam.szParam2,
                        DeviceUuid = threadParam.szParam3,
                        DeviceName = threadParam.szParam4
                    };
                }
                else if (EnumDef.enPlayType.PLAY_TYPE_PLAYBACK == threadParam.playType)
                {
                    PlaybackDisplayInfo = new BindClassDef.DisplayInfo()
                    {
                        CameraUuid = threadParam.szParam1,
                        CameraName = threadParam.szParam2,
                        DeviceUuid = threadParam.szParam3,
                        DeviceName = threadParam.szParam4
                    };
                }
                return;
            }

            // _disPlayInfo is the map's own object, so these and later assignments change the
            // stored entry at once, before UpdateDisPlayInfo writes it back.
            _disPlayInfo.CameraUuid = threadParam.szParam1;
            _disPlayInfo.CameraName = threadParam.szParam2;
            _disPlayInfo.DeviceUuid = threadParam.szParam3;
            _disPlayInfo.DeviceName = threadParam.szParam4;
            string szCameraUuid = threadParam.szParam1;

            if (EnumDef.enPlayType.PLAY_TYPE_PREVIEW == threadParam.playType)
            {
                string transLog = string.Format("playHandle is {0}", _disPlayInfo.PlayHandle);
                Console.WriteLine(transLog);
                // An existing preview in the window is stopped first. StopPreview puts a fresh
                // entry in the map, but this method keeps using the old object and stores it back
                // at the end, with the camera fields already set.
                if (_disPlayInfo.PlayHandle > -1)
                {
                    if (!StopPreview(pSeledWndHandle))
                    {
                        Console.WriteLine("停止预览失败");
                    }
                }

                iStartTime = Environment.TickCount;
                // Requests the main stream with the three preview delegates from InitDelegates. A
                // result of -1 means failure, and it is still stored as PlayHandle with IsPlay
                // false.
                int iPlayHandle = InterfaceDef.ISMS_StartPreviewEx(szCameraUuid, pSeledWndHandle,
                                                                   EnumDef.streamType.TYPE_MAIN_STREAM,
                                                                   _OnPreviewStreamCallBack, _OnPreviewMsgCallBack,
                                                                   _OnPreviewDecodedDataCallBack, IntPtr.Zero);
                iWasteTime = Environment.TickCount - iStartTime;
                bSuccess = (iPlayHandle != -1);
                szInsertInfo = string.Format("预览主码流{0}，耗时{1}毫秒", bSuccess ? "成功" : "失败", iWasteTime);
                InsertOperLogInfo("ISMS_StartPreviewEx", szInsertInfo, bSuccess ? 0 : InterfaceDef.ISMS_GetLastError());

                _disPlayInfo.PlayHandle = iPlayHandle;
                _disPlayInfo.LastSeledWndHande = _pSeledPreviewWndHandle;
                _disPlayInfo.PrevewStreamType = "";
                _disPlayInfo.PreviewStreamTraceType = "";
                _disPlayInfo.IsPlay = bSuccess;

                if (bSuccess)
                {
                    BindClassDef.DisplayInfo streamInfo = GetStreamAndTraceType(szCameraUuid, iPlayHandle,
                                                                                EnumDef.enPlayType.PLAY_TYPE_PREVIEW);
                    if (null != streamInfo)
                    {
                        _disPlayInfo.PrevewStreamType = streamInfo.PrevewStreamType;
                        _disPlayInfo.PreviewStreamTraceType = streamInfo.PreviewStreamTraceType;
                    }

                    // The four update calls run only after a successful start, and only when a
                    // device UUID is known.
                    if (null != _disPlayInfo.DeviceUuid && string.Empty != _disPlayInfo.DeviceUuid)
                    {
                        UpdateTalkInfo(_disPlayInfo.DeviceUuid);
                        UpdateDeviceSnapInfo();
                        UpdatePreset(szCameraUuid);
                        UpdateRecPlan(szCameraUuid);
                    }

                    string playLog = string.Format("播放成功，播放句柄为{0}", _disPlayInfo.PlayHandle);
                    Console.WriteLine(playLog);
                }

                PreviewDisplayInfo = _disPlayInfo;
                UpdateDisPlayInfo(_disPlayInfo, pSeledWndHandle, true);

                // PlayResult is raised after the entry has been stored and published.
                if (null != _PlayResult)
                {
                    _PlayResult(0, iPlayHandle, pSeledWndHandle);
                }
            }
            else
            {
                // Playback path, in order: stop the current playback, close the previous record
                // query, read the record plans, query segments for the first plan's location, then
                // start playback. A failed stop returns with nothing published. A failed close, an
                // empty plan list or a failed query each publish a DisplayInfo with only the names
                // (plus location and plans for a failed query) and store it as the window's entry.
                if (_disPlayInfo.IsPlay && _disPlayInfo.PlayHandle > -1)
                {
                    bSuccess = btn_PlayCtrl(_disPlayInfo.PlayHandle, EnumDef.enPlayCtrlType.PlayCtrl_Stop, 0,
                                            pSeledWndHandle);
                    if (!bSuccess)
                    {
                        return;
                    }
                }

                if (_disPlayInfo.QryRecHandle > -1)
                {
                    // A failed close replaces the window's entry with a new object, so the entry
                    // no longer refers to the old query handle.
                    bSuccess = btn_PlayCtrl(_disPlayInfo.QryRecHandle, EnumDef.enPlayCtrlType.PlayCtrl_CloseQryHandle, 0,
                                            IntPtr.Zero);
                    if (!bSuccess)
                    {
                        BindClassDef.DisplayInfo _dis = new BindClassDef.DisplayInfo()
                        {
                            CameraUuid = threadParam.szParam1,
                            CameraName = threadParam.szParam2,
                            DeviceUuid = threadParam.szParam3,
                            DeviceName = threadParam.szParam4
                        };
                        PlaybackDisplayInfo = _dis;
                        UpdateDisPlayInfo(_dis, pSeledWndHandle, false);
                        return;
                    }
                }

                List<BindClassDef.CommonDef> recList = GetRecPlanByCameraUuid(threadParam.szParam1);
                if (null == recList || recList.Count == 0)
                {
                    BindClassDef.DisplayInfo _dis = new BindClassDef.DisplayInfo()
                    {
                        CameraUuid = threadParam.szParam1,
                        CameraName = threadParam.szParam2,
                        DeviceUuid = threadParam.szParam3,
                        DeviceName = threadParam.szParam4
                    };
                    PlaybackDisplayInfo = _dis;
                    UpdateDisPlayInfo(_dis, pSeledWndHandle, false);
                    return;
                }

                _disPlayInfo.RecPlanList = recList;
                // GetRecPlanByCameraUuid stores each plan's location as its Id. Casting the first
                // Id back therefore picks the location of the first plan the platform returned.
                EnumDef.recLocationType enRecType = (EnumDef.recLocationType)recList[0].Id;
                RecPlan = recList;
                if (null != _VideoRecPlan)
                {
                    _VideoRecPlan(RecPlan);
                }

                // recSegmentList starts empty and stays empty unless btn_QryRecord reads segments.
                List<BindClassDef.CommonDef> recSegmentList = new List<BindClassDef.CommonDef>();
                int iQryHandle = btn_QryRecord(threadParam.szParam1, enRecType, ref recSegmentList);
                if (iQryHandle < 0)
                {
                    BindClassDef.DisplayInfo _dis = new BindClassDef.DisplayInfo()
                    {
                        CameraUuid = threadParam.szParam1,
                        CameraName = threadParam.szParam2,
                        DeviceUuid = threadParam.szParam3,
                        DeviceName = threadParam.szParam4,
                        Location = _valueConvertor.RecordLocationConvert(enRecType),
                        RecPlanList = recList
                    };
                    PlaybackDisplayInfo = _dis;
                    RecSegment = new List<BindClassDef.CommonDef>();
                    UpdateDisPlayInfo(_dis, pSeledWndHandle, false);
                    return;
                }

                // Playback is attempted with the new query handle. When it fails, the entry still
                // keeps the query handle and segment list, with IsPlay false and a negative
                // PlayHandle.
                int iPlayHandle = btn_StartPlayback(threadParam.szParam1, iQryHandle, pSeledWndHandle);
                if (iPlayHandle < 0)
                {
                    RecSegment = new List<BindClassDef.CommonDef>();
                }

                RecSegment = recSegmentList;
                if (null != _VideoRecSegment)
                {
                    _VideoRecSegment(RecSegment);
                }

                _disPlayInfo.CameraUuid = threadParam.szParam1;
                _disPlayInfo.CameraName = threadParam.szParam2;
                _disPlayInfo.DeviceUuid = threadParam.szParam3;
                _disPlayInfo.DeviceName = threadParam.szParam4;
                _disPlayInfo.RecSegmentList = recSegmentList;
                _disPlayInfo.QryRecHandle = iQryHandle;
                _disPlayInfo.IsPlay = iPlayHandle >= 0;
                _disPlayInfo.PlayHandle = iPlayHandle;
                // LastSeledWndHande records the playback selection at this moment. It can differ
                // from pSeledWndHandle if the selection changed after the task was created.
                _disPlayInfo.LastSeledWndHande = _pSeledPlaybackWndHandle;
                _disPlayInfo.Location = _valueConvertor.RecordLocationConvert(enRecType);
                UpdateDisPlayInfo(_disPlayInfo, pSeledWndHandle, false);

                PlaybackDisplayInfo = _disPlayInfo;
            }
        }

        /// <summary>
        /// 变更预览窗口为当前窗口
        /// </summary>
        /// <param name="currentWnd"> windows handle </param>
        public void ChangeView(IntPtr currentWnd)
        {
            BindClassDef.ThreadParam threadParam = new BindClassDef.ThreadParam();
            threadParam.pSeledWndHandle = currentWnd;
            // The group is chosen from the window's WndIndex: 1 to 10 for preview windows, 11 and
            // up for playback windows.
            if (_previewInfoDic.ContainsKey(currentWnd))
                threadParam.lParam1 = _previewInfoDic[currentWnd].WndIndex;
            else if (_playbackInfoDic.ContainsKey(currentWnd))
                threadParam.lParam1 = _playbackInfoDic[currentWnd].WndIndex;
            
            //Playback region
            if (threadParam.lParam1 > 10)
            {
                threadParam.playType = EnumDef.enPlayType.PLAY_TYPE_PLAYBACK;
                // Before the selection moves, the group's current selection is saved into
                // _pLastPreviewWndHandle, which VideoView later compares with the selected preview
                // window.
                _pLastPreviewWndHandle = _pSeledPlaybackWndHandle;
            }
                //preview area
            else
            {
                threadParam.playType = EnumDef.enPlayType.PLAY_TYPE_PREVIEW;
                _pLastPreviewWndHandle = _pSeledPreviewWndHandle;
            }

            // Called directly, so the selection change, and any platform detail query it makes,
            // complete before ChangeView returns.
            CameraClick_PreviewUpdateInfo(threadParam);
        }

        //Callback function, the function change the preview window as current window
        private void CameraClick_PreviewUpdateInfo(object obj)
        {
            BindClassDef.ThreadParam threadParam = obj as BindClassDef.ThreadParam;
            if (null == threadParam)
            {
                return;
            }

            // Clicking a window that is already selected in either group changes nothing.
            bool isEnable =
                ((_pSeledPreviewWndHandle == threadParam.pSeledWndHandle)
                 || (_pSeledPlaybackWndHandle == threadParam.pSeledWndHandle));

            if (isEnable)
            {
                return;
            }

            BindClassDef.DisplayInfo _disPlayInfo = null;
            if (EnumDef.enPlayType.PLAY_TYPE_PREVIEW == threadParam.playType)
            {
                // The selected handle is switched first under its own lock, and that lock is
                // released before the map lock is taken.
                _wrPreviewWndHandleLock.AcquireWriterLock(VideoCaps.MAX_LOCK_TIME);
                _pSeledPreviewWndHandle = threadParam.pSeledWndHandle;
                _wrPreviewWndHandleLock.ReleaseWriterLock();

                int id = (int)threadParam.lParam1;

                _wrPreviewLock.AcquireWriterLock(VideoCaps.MAX_LOCK_TIME);
                if (_previewInfoDic.ContainsKey(threadParam.pSeledWndHandle))
                {
                    // Only one window in the group is selected at a time.
                    foreach (var item in _previewInfoDic.Values) item.IsSelected = false;
                    _previewInfoDic[threadParam.pSeledWndHandle].IsSelected = true;
                    // LastSeledWndHande gets the handle just selected, because
                    // _pSeledPreviewWndHandle already holds the new value at this point.
                    _previewInfoDic[threadParam.pSeledWndHandle].LastSeledWndHande = _pSeledPreviewWndHandle;
                    var szCameraUuid = _previewInfoDic[threadParam.pSeledWndHandle].CameraUuid;
                    var szDeviceUuid = _previewInfoDic[threadParam.pSeledWndHandle].DeviceUuid;
                    // A playing window gets fresh resolution and frame rate from the platform,
                    // plus the four update calls, all while the preview writer lock is held. An
                    // idle window has its camera, device and stream fields cleared.
                    if (_previewInfoDic[threadParam.pSeledWndHandle].IsPlay)
                    {
                        _disPlayInfo = GetVideoDetailInfo(_previewInfoDic[threadParam.pSeledWndHandle].PlayHandle,
                                                          EnumDef.enPlayType.PLAY_TYPE_PREVIEW);
                        if (null != _disPlayInfo)
                        {
                            _previewInfoDic[threadParam.pSeledWndHandle].Resolution = _disPlayInfo.Resolution;
                            _previewInfoDic[threadParam.pSeledWndHandle].FrameRate = _disPlayInfo.FrameRate;
                        }


                        UpdatePreset(szCameraUuid);
                        UpdateRecPlan(szCameraUuid);
                        UpdateTalkInfo(szDeviceUuid);
                        UpdateDeviceSnapInfo();
                    }
                    else
                    {
                        _previewInfoDic[threadParam.pSeledWndHandle].CameraName = "";
                        _previewInfoDic[threadParam.pSeledWndHandle].CameraUuid = "";
                        _previewInfoDic[threadParam.pSeledWndHandle].DeviceName = "";
                        _previewInfoDic[threadParam.pSeledWndHandle].DeviceUuid = "";
                        _previewInfoDic[threadParam.pSeledWndHandle].PrevewStreamType = "";
                        _previewInfoDic[threadParam.pSeledWndHandle].PreviewStreamTraceType = "";
                        _previewInfoDic[threadParam.pSeledWndHandle].Resolution = "";
                        _previewInfoDic[threadParam.pSeledWndHandle].FrameRate = "";
                    }
                    _iLastPreviewSeledWndIndex = id;
                }

                // The entry is published as PreviewDisplayInfo while the lock is still held.
                _disPlayInfo = _previewInfoDic[threadParam.pSeledWndHandle];

                PreviewDisplayInfo = _disPlayInfo;
                _wrPreviewLock.ReleaseWriterLock();
            }
            else
            {
                // Same selection steps for the playback group. An idle window has its resolution,
                // frame rate and location cleared. This branch does not assign
                // PlaybackDisplayInfo.
                _wrPlaybackWndHandleLock.AcquireWriterLock(VideoCaps.MAX_LOCK_TIME);
                _pSeledPlaybackWndHandle = threadParam.pSeledWndHandle;
                _wrPlaybackWndHandleLock.ReleaseWriterLock();

                int id = (int)threadParam.lParam1;

                _wrPlaybackLock.AcquireWriterLock(VideoCaps.MAX_LOCK_TIME);
                if (_playbackInfoDic.ContainsKey(threadParam.pSeledWndHandle))
                {
                    foreach (var item in _playbackInfoDic.Values) item.IsSelected = false;
                    _playbackInfoDic[threadParam.pSeledWndHandle].IsSelected = true;
                    _playbackInfoDic[threadParam.pSeledWndHandle].LastSeledWndHande = _pSeledPlaybackWndHandle;
                    if (!_playbackInfoDic[threadParam.pSeledWndHandle].IsPlay)
                    {
                        _playbackInfoDic[threadParam.pSeledWndHandle].Resolution = "";
                        _playbackInfoDic[threadParam.pSeledWndHandle].FrameRate = "";
                        _playbackInfoDic[threadParam.pSeledWndHandle].Location = "";
                    }
                    else
                    {
                        _disPlayInfo = GetVideoDetailInfo(_playbackInfoDic[threadParam.pSeledWndHandle].PlayHandle,
                                                          EnumDef.enPlayType.PLAY_TYPE_PLAYBACK);
                        if (null != _disPlayInfo)
                        {
                            _playbackInfoDic[threadParam.pSeledWndHandle].Resolution = _disPlayInfo.Resolution;
                            _playbackInfoDic[threadParam.pSeledWndHandle].FrameRate = _disPlayInfo.FrameRate;
                        }
                    }

                    _iLastPlaybackSeledWndIndex = id;
                }

                _disPlayInfo = _playbackInfoDic[threadParam.pSeledWndHandle];
                _wrPlaybackLock.ReleaseWriterLock();
            }
        }


        public void Btn_Event(long lId, long seekTime = 0)
        {
            BindClassDef.ThreadParam threadParam = new BindClassDef.ThreadParam();

            // Example: id 32 is at most 1000 and acts on the selected preview window. Ids 1003,
            // 1004, 1005 and 1014 act on the selected playback window. The caller returns at once
            // because the action runs on a background thread, which does not keep the process
            // alive.
            if (lId > MAX_PREVIEW_ID)
            {
                threadParam.playType = EnumDef.enPlayType.PLAY_TYPE_PLAYBACK;
                threadParam.pSeledWndHandle = _pSeledPlaybackWndHandle;
            }
            else
            {
                threadParam.playType = EnumDef.enPlayType.PLAY_TYPE_PREVIEW;
                threadParam.pSeledWndHandle = _pSeledPreviewWndHandle;
            }

            threadParam.lParam1 = lId;
            threadParam.lParam2 = seekTime;

            Thread thr =
                new Thread(new ParameterizedThreadStart(DispatcherThread))
                    {
                        IsBackground = true
                    };
            thr.Start(threadParam);
        }

        private void DispatcherThread(object obj)
        {
            // Null arguments are dropped before dispatching.
            if (null != obj)
            {
                Dispatcher_btnClicked(obj);
            }
        }

        private void Dispatcher_btnClicked(object obj)
        {
            BindClassDef.ThreadParam threadParam = obj as BindClassDef.ThreadParam;
            if (null == threadParam)
            {
                return;
            }

            // When the window is not in its map, the switch works on this new object, which
            // belongs to no window. UpdateDisPlayInfo ignores unknown handles, so nothing is
            // stored for it.
            BindClassDef.DisplayInfo _disPlayInfo = new BindClassDef.DisplayInfo();
            if (EnumDef.enPlayType.PLAY_TYPE_PREVIEW == threadParam.playType)
            {
                // The reader lock covers only fetching the entry. The switch then works on the
                // shared object after the lock is released.
                _wrPreviewLock.AcquireReaderLock(VideoCaps.MAX_LOCK_TIME);
                if (_previewInfoDic.ContainsKey(threadParam.pSeledWndHandle))
                {
                    _disPlayInfo = _previewInfoDic[threadParam.pSeledWndHandle];
                }

                _wrPreviewLock.ReleaseReaderLock();
            }
            else
            {
                _wrPlaybackLock.AcquireReaderLock(VideoCaps.MAX_LOCK_TIME);
                if (_playbackInfoDic.ContainsKey(threadParam.pSeledWndHandle))
                {
                    _disPlayInfo = _playbackInfoDic[threadParam.pSeledWndHandle];
                }

                _wrPlaybackLock.ReleaseReaderLock();
            }

            // Ids other than the five handled below are ignored. seekTime arrives as lParam2 and
            // is used as the seek position or the speed value.
            switch (threadParam.lParam1)
            {
                case 32:
                    //stop preview
                    if (_disPlayInfo.IsPlay)
                    {
                        StopPreview(threadParam.pSeledWndHandle);
                    }
                    break;
                case 1003:
                    //stop playback
                    if (_disPlayInfo.IsPlay)
                    {
                        btn_PlayCtrl(_disPlayInfo.PlayHandle, EnumDef.enPlayCtrlType.PlayCtrl_Stop, 0,
                                     threadParam.pSeledWndHandle);
                    }
                    break;
                case 1004:
                    //jump to play
                    if (_disPlayInfo.IsPlay)
                    {
                        btn_PlayCtrl(_disPlayInfo.PlayHandle, EnumDef.enPlayCtrlType.PlayCtrl_Seek, threadParam.lParam2,
                                     IntPtr.Zero);
                    }
                    break;
                case 1005:
                    //playback speed
                    if (_disPlayInfo.IsPlay)
                    {
                        btn_PlayCtrl(_disPlayInfo.PlayHandle, EnumDef.enPlayCtrlType.PlayCtrl_Speed, threadParam.lParam2,
                                     IntPtr.Zero);
                    }
                    break;
                // Restart reuses the window's stored query handle. A failed stop of the current
                // playback ends the action with nothing changed. btn_StartPlayback returns -1 for
                // a negative query handle, which then clears IsPlay.
                case 1014:
                    // start playback
                    if (_disPlayInfo.PlayHandle > -1)
                    {
                        bool cs = (btn_PlayCtrl(_disPlayInfo.PlayHandle, EnumDef.enPlayCtrlType.PlayCtrl_Stop, 0,
                                                threadParam.pSeledWndHandle));
                        if (!cs)
                        {
                            return;
                        }
                    }
                    int playHandle = btn_StartPlayback(_disPlayInfo.CameraUuid, _disPlayInfo.QryRecHandle,
                                                       threadParam.pSeledWndHandle);
                    _disPlayInfo.PlayHandle = playHandle;
                    _disPlayInfo.IsPlay = playHandle >= 0;
                    if (playHandle > -1)
                    {
                        _disPlayInfo.Resolution = "";
                        _disPlayInfo.FrameRate = "";
                    }

                    PlaybackDisplayInfo = _disPlayInfo;

                    UpdateDisPlayInfo(_disPlayInfo, threadParam.pSeledWndHandle, false);

                    break;
            }
        }

        private bool btn_PlayCtrl(int iHandle, EnumDef.enPlayCtrlType playCtrlType, long i64Param, IntPtr pSeledWndHandle)
        {
            // A negative handle fails at once, without a platform call. Values of playCtrlType
            // that are not listed below fall through and return false.
            if (iHandle < 0)
            {
                return false;
            }

            bool bSuccess = false;
            int ir = 0;
            int iStartTime = Environment.TickCount;

            switch (playCtrlType)
            {
                case EnumDef.enPlayCtrlType.PlayCtrl_Stop:
                    // Stop acts only with a non-zero window; with IntPtr.Zero nothing is called
                    // and the result is false. On success, if the entry is flagged
                    // IsLastAutoPtzStart, PTZ command 29 is sent with bStart false. The entry is
                    // then reset and published under the playback writer lock.
                    if (pSeledWndHandle != IntPtr.Zero)
                    {
                        //stop playback
                        ir = InterfaceDef.ISMS_StopPlayback(iHandle);
                        int iWasteTime = Environment.TickCount - iStartTime;
                        bSuccess = (0 == ir);
                        InsertOperLogInfo("ISMS_StopPreview", string.Format("停止回放{0}，耗时{1}毫秒", bSuccess ? "成功" : "失败", iWasteTime),
                            bSuccess ? 0 : InterfaceDef.ISMS_GetLastError());
                        if (bSuccess)
                        {
                            _wrPlaybackLock.AcquireWriterLock(VideoCaps.MAX_LOCK_TIME);
                            if (_playbackInfoDic.ContainsKey(pSeledWndHandle))
                            {
                                if (_playbackInfoDic[pSeledWndHandle].IsLastAutoPtzStart)
                                {
                                    btn_PtzControl(_playbackInfoDic[pSeledWndHandle].CameraUuid,
                                                   29, false);
                                }
                                _playbackInfoDic[pSeledWndHandle].PlayHandle = -1;
                                _playbackInfoDic[pSeledWndHandle].IsPlay = false;
                                _playbackInfoDic[pSeledWndHandle].FrameRate = "";
                                _playbackInfoDic[pSeledWndHandle].Resolution = "";
                                PlaybackDisplayInfo = _playbackInfoDic[pSeledWndHandle];
                            }
                            _wrPlaybackLock.ReleaseWriterLock();
                        }
                    }
                    break;
                case EnumDef.enPlayCtrlType.PlayCtrl_Speed:
                    // The speed is narrowed from long to int without a check, so values outside
                    // the int range wrap; for example, 4294967298 becomes 2.
                    ir = InterfaceDef.ISMS_SetPlaybackSpeed(iHandle, (int)i64Param);
                    {
                        int iWasteTime = Environment.TickCount - iStartTime;
                        bSuccess = (0 == ir);
                        InsertOperLogInfo("ISMS_SetPlaybackSpeed", string.Format("设置回放速度{0}，耗时{1}毫秒", bSuccess ? "成功" : "失败", iWasteTime),
                            bSuccess ? 0 : InterfaceDef.ISMS_GetLastError());
                    }
                    break;
                case EnumDef.enPlayCtrlType.PlayCtrl_Seek:
                    ir = InterfaceDef.ISMS_SeekPlayback(iHandle, i64Param);
                    {
                        int iWasteTime = Environment.TickCount - iStartTime;
                        bSuccess = (0 == ir);
                        InsertOperLogInfo("ISMS_SeekPlayback", string.Format("定位播放{0}，耗时{1}毫秒", bSuccess ? "成功" : "失败", iWasteTime),
                            bSuccess ? 0 : InterfaceDef.ISMS_GetLastError());
                    }
                    break;
                case EnumDef.enPlayCtrlType.PlayCtrl_Resume:
                    ir = InterfaceDef.ISMS_ResumePlayback(iHandle);
                    {
                        int iWasteTime = Environment.TickCount - iStartTime;
                        bSuccess = (0 == ir);
                        InsertOperLogInfo("ISMS_ResumePlayback", string.Format("恢复播放{0}，耗时{1}毫秒", bSuccess ? "成功" : "失败", iWasteTime),
                            bSuccess ? 0 : InterfaceDef.ISMS_GetLastError());
                    }
                    break;
                case EnumDef.enPlayCtrlType.PlayCtrl_Pause:
                    ir = InterfaceDef.ISMS_PausePlayback(iHandle);
                    {
                        int iWasteTime = Environment.TickCount - iStartTime;
                        bSuccess = (0 == ir);
                        InsertOperLogInfo("ISMS_PausePlayback", string.Format("暂停播放{0}，耗时{1}毫秒", bSuccess ? "成功" : "失败", iWasteTime),
                            bSuccess ? 0 : InterfaceDef.ISMS_GetLastError());
                    }
                    break;
                case EnumDef.enPlayCtrlType.PlayCtrl_CloseQryHandle:
                    //Free query handle
                    ir = InterfaceDef.ISMS_CloseQueryRecord(iHandle);
                    {
                        int iWasteTime = Environment.TickCount - iStartTime;
                        bSuccess = (0 == ir);
                        InsertOperLogInfo("ISMS_CloseQueryRecord", string.Format("关闭录像查询实例{0}，耗时{1}毫秒", bSuccess ? "成功" : "失败", iWasteTime),
                            bSuccess ? 0 : InterfaceDef.ISMS_GetLastError());
                    }
                    break;
            }

            return bSuccess;
        }

        private bool? btn_PtzControl(string szCameraUuid, int iPtzCommand, bool bStart = true, int iParam = 0)
        {
            // Returns null for an empty camera UUID, otherwise whether the platform returned 0.
            // bStart true is sent as 0 and false as 1, and the 4 and iParam are passed through
            // unchanged.
            if (null == szCameraUuid || string.Empty == szCameraUuid)
            {
                return null;
            }

            int iStartTime = Environment.TickCount;
            int iRes = InterfaceDef.ISMS_PtzControl(szCameraUuid, iPtzCommand, (bStart ? 0 : 1),
                                                    4, iParam);
            int iWasteTime = Environment.TickCount - iStartTime;
            bool Success = (0 == iRes);
            InsertOperLogInfo("ISMS_PtzControl",
                string.Format("云台控制{0}，耗时{1}毫秒", Success ? "成功" : "失败", iWasteTime),
                Success ? 0 : InterfaceDef.ISMS_GetLastError());
            return Success;
        }

        private List<BindClassDef.CommonDef> GetRecPlanByCameraUuid(string szCameraUuid)
        {
            // Returns null for an empty UUID, a failed query or an empty list head. Otherwise it
            // returns one CommonDef per plan in list order, with the location as Id.
            if (null == szCameraUuid || string.Empty == szCameraUuid)
            {
                return null;
            }

            IntPtr pPlanListHead = IntPtr.Zero;
            int iStartTime = Environment.TickCount;
            int iRes = InterfaceDef.ISMS_QueryRecordPlan(szCameraUuid, ref pPlanListHead);
            int iWasteTime = Environment.TickCount - iStartTime;
            bool bSuccess = (0 == iRes);
            string szInfo = string.Format("查询录像计划{0}，耗时{1}毫秒", bSuccess ? "成功" : "失败", iWasteTime);
            InsertOperLogInfo("ISMS_QueryRecordPlan", szInfo, bSuccess ? 0 : InterfaceDef.ISMS_GetLastError());
            if (!bSuccess || IntPtr.Zero == pPlanListHead)
            {
                return null;
            }

            List<BindClassDef.CommonDef> recList = new List<BindClassDef.CommonDef>();

            // Walks the native linked list through pNext, copying each node, and releases the
            // whole list only afterwards, so no pointer into it is kept.
            IntPtr head = pPlanListHead;
            while (head != IntPtr.Zero)
            {
                StructDataDef.stRecPlan item =
                    (StructDataDef.stRecPlan)Marshal.PtrToStructure(head, typeof(StructDataDef.stRecPlan));

                recList.Add(new BindClassDef.CommonDef()
                {
                    Id = (int)item.enLocation,
                    Name = _valueConvertor.RecordLocationConvert(item.enLocation),
                    Uuid = item.szRecPlanUuid
                });

                head = item.pNext;
            }
            InterfaceDef.ISMS_ReleaseRecordPlan(pPlanListHead);

            return recList;
        }

        private int btn_QryRecord(string szCameraUuid, EnumDef.recLocationType enRecType,ref List<BindClassDef.CommonDef> recSegmentList)
        {
            IntPtr recHead = IntPtr.Zero;
            // Returns the query handle, or -1. The range is taken from RecSearchStartTime and
            // RecSearchEndTime on each call. An empty or reversed range, or a negative start,
            // returns -1 without a platform call. recSegmentList is replaced only when segments
            // are read.
            g_i64RecSearchStartTime = _valueConvertor.DateTimeConvert(RecSearchStartTime);
            g_i64RecSearchEndTime = _valueConvertor.DateTimeConvert(RecSearchEndTime);

            if (g_i64RecSearchStartTime >= g_i64RecSearchEndTime || g_i64RecSearchStartTime < 0)
            {
                return -1;
            }

            int iStartTime = Environment.TickCount;
            int iRes = InterfaceDef.ISMS_QueryRecord(szCameraUuid, 23,
                                                     enRecType, g_i64RecSearchStartTime,
                                                     g_i64RecSearchEndTime,
                                                     ref recHead);
            int iWasteTime = Environment.TickCount - iStartTime;
            int iErrNo = InterfaceDef.ISMS_GetLastError();
            bool Success = (iRes != -1);
            // An error number of 13 after a call that did not return -1 closes that query handle
            // and turns the result into -1. The caller then takes its no-query-handle path, and no
            // segment list is read.
            bool noRecord = (13 == iErrNo);
            if (Success && noRecord)
            {
                InterfaceDef.ISMS_CloseQueryRecord(iRes);
                iRes = -1;
            }
            InsertOperLogInfo("ISMS_QueryRecord",
                string.Format("录像查询{0}，耗时{1}毫秒", Success ? (noRecord ? "成功，但无录像信息" : "成功") : "失败",
                iWasteTime), iErrNo);


            if (Success && 13 != iErrNo)
            {
                List<BindClassDef.CommonDef> res = new List<BindClassDef.CommonDef>();
                // Each segment becomes a CommonDef with the start time as I64Id and a "start~end"
                // label. The native list is released after the walk.
                IntPtr head = recHead;
                while (head != IntPtr.Zero)
                {
                    StructDataDef.stRecSection item =
                        (StructDataDef.stRecSection)Marshal.PtrToStructure(head, typeof(StructDataDef.stRecSection));
                    head = item.pNext;
                    res.Add(new BindClassDef.CommonDef()
                                {
                                    I64Id = item.i64StartTime,
                                    Name = string.Format("{0}~{1}", _valueConvertor.TimeStampConvert(item.i64StartTime),
                                                           _valueConvertor.TimeStampConvert(item.i64EndTime)),
                                });
                }

                
                recSegmentList = res;
                InterfaceDef.ISMS_ReleaseRecordSection(recHead);
            }

            return iRes;
        }

        private int btn_StartPlayback(string szCameraUuid, int iQryHandle, IntPtr pSelWndHandle)
        {
            // Returns -1 without a platform call for an empty camera UUID, a negative query handle
            // or a zero window. The camera UUID is only checked; playback itself is started from
            // the query handle.
            if (null == szCameraUuid || string.Empty == szCameraUuid
                 || iQryHandle < 0 || IntPtr.Zero == pSelWndHandle)
            {
                return -1;
            }

            int iStartTime = Environment.TickCount;
            int iRes = InterfaceDef.ISMS_StartPlaybackEx(iQryHandle, pSelWndHandle,
                                                         _OnPlaybackStreamCallBack, _OnPlaybackMsgCallBack,
                                                         _OnPlaybackDecodedDataCallBack, IntPtr.Zero);
            int iWasteTime = Environment.TickCount - iStartTime;
            bool Success = (iRes > -1);
            InsertOperLogInfo("ISMS_StartPlaybackEx",
                string.Format("开始回放{0}，耗时{1}毫秒", Success ? "成功" : "失败", iWasteTime),
                Success ? 0 : InterfaceDef.ISMS_GetLastError());
            return iRes;
        }

        private void CloseLastPlaySound(bool bPreviewMode)
        {
        }

        #endregion

        #region Gets avail interface information

        private BindClassDef.DisplayInfo GetPlayInfo(IntPtr pSeledWndHandle, bool bModePreview = true)
        {
            // Returns the map's own DisplayInfo object, not a copy, so callers change the stored
            // entry directly. The reader lock covers only the lookup.
            if (IntPtr.Zero == pSeledWndHandle)
            {
                return null;
            }

            BindClassDef.DisplayInfo _disPlayInfo = null;
            if (bModePreview)
            {
                _wrPreviewLock.AcquireReaderLock(VideoCaps.MAX_LOCK_TIME);
                if (_previewInfoDic.ContainsKey(pSeledWndHandle))
                {
                    _disPlayInfo = _previewInfoDic[pSeledWndHandle];
                }

                _wrPreviewLock.ReleaseReaderLock();
            }
            else
            {
                _wrPlaybackLock.AcquireReaderLock(VideoCaps.MAX_LOCK_TIME);
                if (_playbackInfoDic.ContainsKey(pSeledWndHandle))
                {
                    _disPlayInfo = _playbackInfoDic[pSeledWndHandle];
                }

                _wrPlaybackLock.ReleaseReaderLock();
            }

            return _disPlayInfo;
        }

        private bool StopPreview(IntPtr pSeledWndHandle)
        {
            // Returns false for a zero handle, an unknown window, a window with no play handle or
            // a failed stop. On success the entry is replaced by a new empty DisplayInfo that does
            // not carry over WndIndex or IsSelected from the old one, and OnStop is raised while
            // the writer lock is still held.
            bool Success = false;
            if (IntPtr.Zero == pSeledWndHandle)
            {
                return false;
            }
            _wrPreviewLock.AcquireWriterLock(VideoCaps.MAX_LOCK_TIME);
            if (_previewInfoDic.ContainsKey(pSeledWndHandle))
            {
                BindClassDef.DisplayInfo _disPlayInfo = _previewInfoDic[pSeledWndHandle];
                if (_disPlayInfo.PlayHandle > -1)
                {
                    int iStartTime = Environment.TickCount;
                    int iRes = InterfaceDef.ISMS_StopPreview(_disPlayInfo.PlayHandle);
                    int iWasteTime = Environment.TickCount - iStartTime;
                    Success = (0 == iRes);
                    string transLog = string.Format("停止预览{0}, 播放句柄为{1}",
                        Success ? "成功" : "失败", _disPlayInfo.PlayHandle);
                    Console.WriteLine(transLog);
                    string szInsertInfo = string.Format("停止预览{0}，耗时{1}毫秒",
                        Success ? "成功" : "失败", iWasteTime);
                    InsertOperLogInfo("ISMS_StopPreview", szInsertInfo,
                        Success ? 0 : InterfaceDef.ISMS_GetLastError());
                    if (Success)
                    {
                        BindClassDef.DisplayInfo tmpInfo = new BindClassDef.DisplayInfo();
                        _previewInfoDic[pSeledWndHandle] = tmpInfo;
                        PreviewDisplayInfo = tmpInfo;

                        if (null != _OnStop)
                        {
                            _OnStop(this, new EventArgs());
                        }
                    }
                }
            }
            else
                Console.WriteLine("未找到对应项");

            _wrPreviewLock.ReleaseWriterLock();
            return Success;
        }

        public BindClassDef.DisplayInfo GetStreamAndTraceType(string szCameraUuid, int iPlayHandle, EnumDef.enPlayType enType)
        {
            // Returns null while the camera cache is empty. Only the preview type is queried, so
            // any other type gets an empty DisplayInfo back. Each of the two fields is set only
            // when its query did not return the error value.
            if (_cameraDic.Count < 1)
            {
                return null;
            }

            BindClassDef.DisplayInfo detailInfo = new BindClassDef.DisplayInfo();
            int iStartTime = 0;
            int iWasteTime = 0;

            bool Success = true;
            string szOperInfo = string.Empty;

            if (EnumDef.enPlayType.PLAY_TYPE_PREVIEW == enType)
            {
                iStartTime = Environment.TickCount;

                //Get stream path
                EnumDef.enStreamTraceType enStreamTraceType =
                    InterfaceDef.ISMS_GetStreamTraceType(szCameraUuid);
                iWasteTime = Environment.TickCount - iStartTime;

                szOperInfo = _valueConvertor.StreamTraceTypeConvert(enStreamTraceType);
                Success = (enStreamTraceType != EnumDef.enStreamTraceType.TRACE_ERROR);
                InsertOperLogInfo("ISMS_GetStreamTraceType",
                    string.Format("获取取流路径{0}，耗时{1}毫秒", Success ? "成功" : "失败", iWasteTime),
                    Success ? 0 : InterfaceDef.ISMS_GetLastError());
                if (Success)
                {
                    detailInfo.PreviewStreamTraceType = szOperInfo;
                }

                //Access to the main/sub stream type
                iStartTime = Environment.TickCount;
                EnumDef.streamType enStreamType = InterfaceDef.ISMS_GetStreamType(iPlayHandle);
                iWasteTime = Environment.TickCount - iStartTime;

                szOperInfo = _valueConvertor.StreamTypeConvert(enStreamType);
                Success = (enStreamType != EnumDef.streamType.TYPE_ERROR_STREAM);
                InsertOperLogInfo("ISMS_GetStreamType",
                    string.Format("获取主子码流类型{0}，耗时{1}毫秒", Success ? "成功" : "失败", iWasteTime),
                    Success ? 0 : InterfaceDef.ISMS_GetLastError());
                if (Success)
                {
                    detailInfo.PrevewStreamType = szOperInfo;
                }


            }

            return detailInfo;
        }

        #endregion

        #region Updated function interface

        //update preset
        private void UpdatePreset(string szCameraUuid)
        {
            
        }

        //Updated intercom Information
        private void UpdateTalkInfo(string szDeviceUuid)
        {
            
        }

        //Update Recording Tasks
        private void UpdateRecPlan(string szCameraUuid)
        {
           
        }

        //Update capture Information
        private void UpdateDeviceSnapInfo()
        {
           
        }

        //update acceleration 
        private void UpdateSpeedPlay()
        {
            
        }

        #endregion

        #region General Function

        //Update preview and playback information
        private void UpdateDisPlayInfo(BindClassDef.DisplayInfo _playInfo, IntPtr pCurSeledWndHandle, bool bModePreview = true)
        {
            // Replaces the entry for a handle that is already in the map. Unknown handles and null
            // info are ignored, so this never adds windows.
            if (null == _playInfo || IntPtr.Zero == pCurSeledWndHandle)
            {
                return;
            }
            if (bModePreview)
            {
                _wrPreviewLock.AcquireWriterLock(VideoCaps.MAX_LOCK_TIME);
                if (_previewInfoDic.ContainsKey(pCurSeledWndHandle))
                {
                    _previewInfoDic[pCurSeledWndHandle] = _playInfo;
                }
                _wrPreviewLock.ReleaseWriterLock();
            }
            else
            {
                _wrPlaybackLock.AcquireWriterLock(VideoCaps.MAX_LOCK_TIME);
                if (_playbackInfoDic.ContainsKey(pCurSeledWndHandle))
                {
                    _playbackInfoDic[pCurSeledWndHandle] = _playInfo;
                }
                _wrPlaybackLock.ReleaseWriterLock();
            }
        }

        //Insert operation log
        private void InsertOperLogInfo(string szOperer, string szDesc, int iErr)
        {
        }

        #endregion

        #endregion

        #endregion
    }
}
