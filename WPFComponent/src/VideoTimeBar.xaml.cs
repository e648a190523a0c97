/*
 * Draws the whole timeline as one DrawingImage inside rulerArea and turns clicks and wheel turns
 * into selection, time and zoom changes. Redraw is the single rendering path, and most setters and
 * actions end by calling it. It sizes the RulerTick from the zoom level and the selected time,
 * then draws the ticks, the merged row, one row per camera record with its type-filtered periods,
 * locks and labels, and finally the center marker. The record list lives in TimeToolLine, while
 * video types, label styles and lock ranges live in dictionaries here. Download, lock and label
 * dialogs pass their results out through this control's events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WPFComponent.Common;
using LogHelper = WPFComponent.Common.LogHelper;
using WPFComponent.Controls;
using WPFComponent.Model;
using WPFComponent.VideoTimeBarData;

namespace WPFComponent
{
    /// <summary>
    /// 录像时间轴：顶部为时间标尺，下方第一行为所有摄像头合并后的录像，其后每行一个摄像头的录像、标签和锁定段。
    /// 标尺中心为当前选中时间，点击某行选中该录像并把时间移到点击处，滚轮缩放。
    /// </summary>
    public partial class VideoTimeBar : UserControl, ISkinable
    {
        #region 常量
        private const double RULER_HEIGHT = 34;   //标尺（刻度和滑块）高度
        private const double ROW_HEIGHT = 18;     //每行录像高度
        private const double TICK_HEIGHT = 6;
        /// <summary>
        /// Label icons are LABEL_SIZE squares centered in their row, leaving (18 - 14) / 2 = 2 px
        /// above and below.
        /// </summary>
        private const double LABEL_SIZE = 14;
        /// <summary>
        /// The success code returned by LockSelectedRecord; its failure paths return 1.
        /// </summary>
        private const int SUCCESSED = 0;
        /// <summary>
        /// Resource keys looked up through GlobalInfo.GetControlText for the message box title and
        /// the two error formats.
        /// </summary>
        private const string STR_PROMPT = "StrPrompt";
        private const string STR_SEG_ERROR = "StrSegmentError";
        private const string STR_ERROR = "StrErrorCode";
        #endregion

        #region 私有变量
        /// <summary>
        /// _toolLine holds the record list, the merged row and the drawing brushes. _ruler converts
        /// between x offsets and times for the current layout.
        /// </summary>
        private TimeToolLine _toolLine = new TimeToolLine();
        private RulerTick _ruler = new RulerTick();
        private TickPoint _tickPoint = new TickPoint();
        /// <summary>
        /// The current zoom level; it starts with one hour spread across the ruler width.
        /// </summary>
        private ScaleDegree _scaleDegree = ScaleDegree.OneHour;
        private CameraRecord _selectedRecord = null;
        /// <summary>
        /// The time at the ruler center. Setting it through SelectedTime triggers a redraw.
        /// </summary>
        private DateTime _selectedTime = DateTime.Now;
        private SkinType _skinType = SkinType.Red;
        private IntPtr _parentHwnd = IntPtr.Zero;
        /// <summary>
        /// Non-null only while the download dialog is open, so that ShowDownloadError can send
        /// errors to that dialog.
        /// </summary>
        private DownloadTimePickDlg _downloadDlg = null;

        /// <summary>
        /// These three dictionaries are keyed by video type and hold the display name, the period
        /// color, and whether periods of that type are drawn. AddVideoType fills all three
        /// together.
        /// </summary>
        private Dictionary<int, string> _typeNames = new Dictionary<int, string>();
        private Dictionary<int, SolidColorBrush> _typeBrushes = new Dictionary<int, SolidColorBrush>();
        private Dictionary<int, bool> _typeSelected = new Dictionary<int, bool>();
        /// <summary>
        /// Label icon pairs per label type. Labels whose type has no entry here are neither drawn
        /// nor clickable.
        /// </summary>
        private Dictionary<int, LabelInfo> _labelStyles = new Dictionary<int, LabelInfo>();

        /// <summary>
        /// 锁定段：锁ID -> (录像ID, 时间段)
        /// </summary>
        private Dictionary<long, KeyValuePair<long, TimePeriod>> _locks = new Dictionary<long, KeyValuePair<long, TimePeriod>>();
        #endregion

        #region 事件
        /// <summary>
        /// 下载对话框确认后的下载时间段
        /// </summary>
        public event DoDownloadHandler DoDownload;
        /// <summary>
        /// 锁定选中录像的时间段，返回锁ID，小于等于0为失败
        /// </summary>
        public event LockRecordHandler LockRecord;
        /// <summary>
        /// 在录像上加标签，返回标签ID
        /// </summary>
        public event CreateLabelHandler CreateLabel;
        /// <summary>
        /// 修改标签描述，成功返回 0
        /// </summary>
        public event ModifyLabelHandler ModifyLabel;
        /// <summary>
        /// 删除标签，成功返回 0
        /// </summary>
        public event DeleteLabelHandler DeleteLabel;
        /// <summary>
        /// LaterQueryMenuClick passes the record ID and the menu item ID.
        /// SelectedCameraRecordChanged fires only when a click moves the selection to a different
        /// row. RecordVideoTimeChanged reports the time of a click.
        /// </summary>
        public event LaterQueryMenuClickHandler LaterQueryMenuClick;
        public event SelectedCameraRecordChangedHandler SelectedCameraRecordChanged;
        public event RecordVideoTimeChangedHandler RecordVideoTimeChanged;
        #endregion

        public VideoTimeBar()
        {
            InitializeComponent();
            GlobalInfo.SetCurrentLanguage(Resources);
        }

        #region 依赖属性
        /// <summary>
        /// IsSync defaults to true. IsAsyncBtnEnabled and LaterQueryBtnVisibility are only stored;
        /// nothing in this class reads them.
        /// </summary>
        public static readonly DependencyProperty IsSyncProperty = DependencyProperty.Register("IsSync",
            typeof(bool), typeof(VideoTimeBar), new PropertyMetadata(true));
        public static readonly DependencyProperty IsAsyncBtnEnabledProperty = DependencyProperty.Register("IsAsyncBtnEnabled",
            typeof(bool), typeof(VideoTimeBar), new PropertyMetadata(true));
        public static readonly DependencyProperty LaterQueryBtnVisibilityProperty = DependencyProperty.Register("LaterQueryBtnVisibility",
            typeof(Visibility), typeof(VideoTimeBar), new PropertyMetadata(Visibility.Visible));
        /// <summary>
        /// DateTime.Today is evaluated once, when the property is registered, so every control gets
        /// that date as its default.
        /// </summary>
        public static readonly DependencyProperty SelectedDateProperty = DependencyProperty.Register("SelectedDate",
            typeof(DateTime), typeof(VideoTimeBar), new PropertyMetadata(DateTime.Today));

        /// <summary>
        /// 同步：选中时间变化时所有录像一起移动
        /// </summary>
        public bool IsSync
        {
            get { return (bool)GetValue(IsSyncProperty); }
            set { SetValue(IsSyncProperty, value); }
        }

        public bool IsAsyncBtnEnabled
        {
            get { return (bool)GetValue(IsAsyncBtnEnabledProperty); }
            set { SetValue(IsAsyncBtnEnabledProperty, value); }
        }

        public Visibility LaterQueryBtnVisibility
        {
            get { return (Visibility)GetValue(LaterQueryBtnVisibilityProperty); }
            set { SetValue(LaterQueryBtnVisibilityProperty, value); }
        }

        public DateTime SelectedDate
        {
            get { return (DateTime)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 单窗口：true，双窗口：false
        /// </summary>
        public bool IsSingleMode { get; set; }

        /// <summary>
        /// Stored only; nothing in this class reads it.
        /// </summary>
        public IntPtr PrevParentHandle { get; set; }

        /// <summary>
        /// 标尺中心对应的时间
        /// </summary>
        public DateTime SelectedTime
        {
            get { return _selectedTime; }
            set
            {
                // Any value is accepted. Redraw centers the ruler on it, and does nothing while
                // rulerArea has no size.
                _selectedTime = value;
                Redraw();
            }
        }

        /// <summary>
        /// 摄像头录像列表。按索引替换后需调用 Refresh
        /// </summary>
        public List<CameraRecord> CameraRecordList
        {
            // This is the same list object TimeToolLine uses. Direct edits change what is drawn,
            // but the merged row changes only on the next Refresh.
            get { return _toolLine.CamRecordList; }
        }
        #endregion

        #region 录像
        public void AddCameraRecord(CameraRecord record)
        {
            // Refresh merges again, so the combined row includes the new record.
            CameraRecordList.Add(record);
            Refresh();
        }

        public void DeleteCameraRecord(CameraRecord record)
        {
            CameraRecordList.Remove(record);
            // Clears the selection without raising SelectedCameraRecordChanged, then drops the
            // record's locks so that none stays keyed to the removed ID.
            if (_selectedRecord == record)
            {
                _selectedRecord = null;
            }
            RemoveLocksOf(record.ID);
            Refresh();
        }

        public CameraRecord GetSelectedRecord()
        {
            return _selectedRecord;
        }

        public void SetSelectedRecord(long id)
        {
            // Find returns null for an unknown ID, which clears the selection. No change event is
            // raised.
            _selectedRecord = CameraRecordList.Find(r => r.ID == id);
            Redraw();
        }

        /// <summary>
        /// 清空合并行，直到下次 Refresh 或增删录像
        /// </summary>
        public void ClearSumRecord()
        {
            _toolLine.ClearSumRecord();
            Redraw();
        }

        /// <summary>
        /// 重新合并所有录像并重绘
        /// </summary>
        public void Refresh()
        {
            // CalcSumRecord rebuilds the merged row from the current records. Call this after
            // editing CameraRecordList directly.
            _toolLine.CalcSumRecord();
            Redraw();
        }
        #endregion

        #region 类型和样式
        public void AddVideoType(int type, string name, SolidColorBrush brush, bool isSelected)
        {
            // Adding an existing type overwrites its three entries but adds a second check box.
            // Both boxes then write to the same key.
            _typeNames[type] = name;
            _typeBrushes[type] = brush;
            _typeSelected[type] = isSelected;

            System.Windows.Controls.CheckBox check = new System.Windows.Controls.CheckBox();
            check.Content = name;
            check.Foreground = brush;
            check.IsChecked = isSelected;
            check.Margin = new Thickness(4, 0, 0, 0);
            check.VerticalAlignment = VerticalAlignment.Center;
            // The lambda captures type and check, so each box toggles only its own type.
            // Unchecking hides those periods on the camera rows but not on the merged row.
            check.Click += (s, e) =>
            {
                _typeSelected[type] = (check.IsChecked == true);
                Redraw();
            };
            typePanel.Children.Add(check);
            Redraw();
        }

        public void AddLabelStyle(int type, ImageSource normalPic, ImageSource selectedPic)
        {
            LabelInfo info = new LabelInfo();
            info.Type = type;
            info.NormalPic = normalPic;
            info.SelectedPic = selectedPic;
            // Replaces any earlier style registered for the same type.
            _labelStyles[type] = info;
            Redraw();
        }

        public int SetSkinType(SkinType skinType)
        {
            // Always returns 0. The skin color is used for the center marker and is passed to
            // dialogs opened later.
            _skinType = skinType;
            Redraw();
            return 0;
        }
        #endregion

        #region 标签和锁定
        /// <summary>
        /// 在录像当前播放时间处加一个标签，标签ID由 CreateLabel 的处理者给出
        /// </summary>
        public void AddLabel(long recordId)
        {
            CameraRecord record = CameraRecordList.Find(r => r.ID == recordId);
            if (record != null && CreateLabel != null)
            {
                RecordLabel label = new RecordLabel();
                // The label goes at the record's current playback time, not at the ruler center.
                label.Time = record.VideoTime;
                label.Description = string.Empty;
                // The handler supplies the ID. The type sent is whatever label.LabelInfo holds on
                // a newly created RecordLabel, and that type also picks the icon style.
                label.ID = CreateLabel(this, label.Time, label.Description, label.LabelInfo.Type);
                record.RecordLabelList.Add(label);
                Redraw();
            }
        }

        public void RemoveLock(long lockID)
        {
            // Dictionary.Remove ignores an unknown lock ID.
            _locks.Remove(lockID);
            Redraw();
        }

        /// <summary>
        /// 清除一个录像的全部锁定段
        /// </summary>
        public void ClearLock(long recordID)
        {
            RemoveLocksOf(recordID);
            Redraw();
        }

        private void RemoveLocksOf(long recordID)
        {
            // Keys are collected first, because a Dictionary cannot be changed while it is being
            // enumerated.
            List<long> ids = new List<long>();
            foreach (var item in _locks)
            {
                if (item.Value.Key == recordID)
                {
                    ids.Add(item.Key);
                }
            }
            foreach (long id in ids)
            {
                _locks.Remove(id);
            }
        }

        /// <summary>
        /// LockRecordDlg 确认后经 LockRecord 锁定选中录像的时间段，以返回的锁ID记下，成功返回 0
        /// </summary>
        private long LockSelectedRecord(object sender, DateTime startTime, DateTime endTime)
        {
            // Fails with 1 when there is no selection, when the range is empty or reversed, or
            // when there is no handler. For example, a start and end both at 10:00 fails.
            if (_selectedRecord == null || startTime >= endTime || LockRecord == null)
            {
                return 1;
            }
            long lockId = LockRecord(this, startTime, endTime);
            // A handler result of 0 or less means the lock failed, so nothing is recorded.
            if (lockId <= 0)
            {
                return 1;
            }
            TimePeriod period = new TimePeriod();
            period.StartTime = startTime;
            period.EndTime = endTime;
            // Assignment through the indexer means a repeated lock ID replaces the earlier range
            // instead of throwing.
            _locks[lockId] = new KeyValuePair<long, TimePeriod>(_selectedRecord.ID, period);
            Redraw();
            return SUCCESSED;
        }

        /// <summary>
        /// 打开标签对话框，修改和删除经 ModifyLabel、DeleteLabel 交给处理者，删除成功后从录像中移除该标签
        /// </summary>
        private void ShowLabelDlg(CameraRecord record, RecordLabel label)
        {
            LabelOperatDlg dlg = new LabelOperatDlg(label);
            // With no handler attached, modify and delete both return 1, which is not the success
            // value 0.
            dlg.DoModifyLabel = (id, description) => (ModifyLabel != null) ? ModifyLabel(this, id, description) : 1;
            dlg.DoDeleteLabel = id => (DeleteLabel != null) ? DeleteLabel(this, id) : 1;
            dlg.OwnerHwnd = _parentHwnd;
            Utility.SetParentWnd(dlg, _parentHwnd);
            // Only a true dialog result removes the label from the record.
            if (dlg.ShowDialog() == true)
            {
                record.RecordLabelList.Remove(label);
                Redraw();
            }
        }
        #endregion

        #region 按钮
        public void SetButtonEnable(bool isEnable)
        {
            // Only direct children of toolPanel that are ButtonBase are switched. Check boxes and
            // toggle buttons count as ButtonBase.
            foreach (UIElement child in toolPanel.Children)
            {
                if (child is ButtonBase)
                {
                    child.IsEnabled = isEnable;
                }
            }
        }

        public void SetDownloadBtnStatus(bool isEnable, bool isVisible)
        {
            SetButtonStatus(btnDownload, isEnable, isVisible);
        }

        public void SetVideoLabelBtnStatus(bool isEnable, bool isVisible)
        {
            SetButtonStatus(btnVideoLabel, isEnable, isVisible);
        }

        public void SetSegementBtnStatus(bool isEnable, bool isVisible)
        {
            SetButtonStatus(btnSegment, isEnable, isVisible);
        }

        public void SetLockBtnStatus(bool isEnable, bool isVisible)
        {
            SetButtonStatus(btnLock, isEnable, isVisible);
        }

        private static void SetButtonStatus(UIElement button, bool isEnable, bool isVisible)
        {
            button.IsEnabled = isEnable;
            // Collapsed rather than Hidden, so a hidden button gives up its space in the panel.
            button.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnZoomIn_Click(object sender, RoutedEventArgs e)
        {
            ZoomInScale();
        }

        private void btnZoomOut_Click(object sender, RoutedEventArgs e)
        {
            ZoomOutScale();
        }

        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            // The dialog opens on the five minutes before the ruler center; for a center of 10:00,
            // that is 09:55 to 10:00.
            _downloadDlg = new DownloadTimePickDlg(SelectedTime.AddMinutes(-5), SelectedTime);
            _downloadDlg.TimeBar = this;
            _downloadDlg.OwnerHwnd = _parentHwnd;
            _downloadDlg.SetSkinType(_skinType);
            _downloadDlg.SetParentWnd(_parentHwnd);
            bool? result = _downloadDlg.ShowDialog();
            // A local copy is kept because _downloadDlg is cleared right after ShowDialog returns.
            // From then on, ShowDownloadError falls back to the parent window.
            DownloadTimePickDlg dlg = _downloadDlg;
            _downloadDlg = null;
            if (result == true && DoDownload != null)
            {
                DoDownload(this, dlg.StartTime, dlg.EndTime);
            }
        }

        private void btnVideoLabel_Click(object sender, RoutedEventArgs e)
        {
            if (_selectedRecord != null)
            {
                AddLabel(_selectedRecord.ID);
            }
        }

        private void btnSegment_Click(object sender, RoutedEventArgs e)
        {
            // Only shows or hides the thumbnail strip; SetSegmentImage supplies the images.
            segmentPanel.Visibility = (segmentPanel.Visibility == Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;
        }

        private void btnLock_Click(object sender, RoutedEventArgs e)
        {
            if (_selectedRecord == null)
            {
                return;
            }
            LockRecordDlg dlg = new LockRecordDlg();
            // The default range is the ten minutes starting at the ruler center. When confirmed,
            // the dialog calls LockSelectedRecord, which checks the selection and the range again.
            dlg.StartTime = SelectedTime;
            dlg.EndTime = SelectedTime.AddMinutes(10);
            dlg.VideoTimeBar = this;
            dlg.LockRecordFunction = LockSelectedRecord;
            dlg.OwnerHwnd = _parentHwnd;
            dlg.SetSkinType(_skinType);
            Utility.SetParentWnd(dlg, _parentHwnd);
            dlg.ShowDialog();
        }

        /// <summary>
        /// 列出选中录像的稍后查询菜单
        /// </summary>
        private void btnLaterQuery_Click(object sender, RoutedEventArgs e)
        {
            if (_selectedRecord == null || _selectedRecord.LaterQueryMenuList.Count == 0)
            {
                return;
            }
            ContextMenu menu = new ContextMenu();
            // recordID and menuID are copied into locals, so each item reports its own ID and the
            // record selected when the menu opened, even if the selection changes later.
            long recordID = _selectedRecord.ID;
            foreach (LaterQueryMenu item in _selectedRecord.LaterQueryMenuList)
            {
                long menuID = item.ID;
                System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem() { Header = item.Text, Tag = item.ID };
                menuItem.Click += (s, args) =>
                {
                    if (LaterQueryMenuClick != null)
                    {
                        LaterQueryMenuClick(recordID, menuID);
                    }
                };
                menu.Items.Add(menuItem);
            }
            menu.PlacementTarget = btnLaterQuery;
            // The menu opens at btnLaterQuery. Tag also holds the item ID, but the handler uses
            // the captured menuID.
            menu.IsOpen = true;
        }
        #endregion

        #region 状态
        /// <summary>
        /// 对话框和提示框的父窗口
        /// </summary>
        public void SetParentHwnd(IntPtr hWnd)
        {
            _parentHwnd = hWnd;
        }

        public void ZoomInScale()
        {
            // Zooming in steps the level down by one and stops at FiveMinutes. At that end nothing
            // changes and no redraw happens.
            if (_scaleDegree > ScaleDegree.FiveMinutes)
            {
                _scaleDegree--;
                Redraw();
            }
        }

        public void ZoomOutScale()
        {
            // Zooming out steps the level up and stops at OneWeek.
            if (_scaleDegree < ScaleDegree.OneWeek)
            {
                _scaleDegree++;
                Redraw();
            }
        }
        #endregion

        #region 图片
        /// <summary>
        /// 鼠标所指时间的预览图
        /// </summary>
        public void SetPreviewImage(BitmapSource image)
        {
            previewImage.Source = image;
            // The popup opens only while the mouse is over rulerArea, so a preview that arrives
            // after the pointer has left stays hidden. A null image always hides it.
            previewPopup.IsOpen = (image != null && rulerArea.IsMouseOver);
        }

        public void SetSegmentImage(int index, BitmapSource image)
        {
            if (index < 0)
            {
                return;
            }
            // Missing slots are filled with blank 80×45 images. For example, index 2 on an empty
            // strip adds three images and fills only the last.
            while (segmentPanel.Children.Count <= index)
            {
                segmentPanel.Children.Add(new Image() { Width = 80, Height = 45, Margin = new Thickness(2), Stretch = Stretch.Uniform });
            }
            ((Image)segmentPanel.Children[index]).Source = image;
        }

        public void SetSegmentImage(int index, string path)
        {
            BitmapImage image = null;
            if (!string.IsNullOrEmpty(path))
            {
                try
                {
                    // A bad URI or a failed load is logged, and the slot is then set to no image.
                    // A null or empty path also clears the slot.
                    image = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Error("VideoTimeBar.SetSegmentImage Failed:", ex);
                }
            }
            SetSegmentImage(index, image);
        }
        #endregion

        #region 错误提示
        public void ShowSegError(int errorCode)
        {
            // If the format resource is missing, the bare code is shown, so 5 becomes "5".
            ShowError(string.Format(GlobalInfo.GetControlText(STR_SEG_ERROR) ?? "{0}", errorCode));
        }

        public void ShowErrDlg(int errorCode)
        {
            ShowError(string.Format(GlobalInfo.GetControlText(STR_ERROR) ?? "{0}", errorCode));
        }

        /// <summary>
        /// 下载对话框打开时在其上提示，否则在父窗口上提示
        /// </summary>
        public void ShowDownloadError(int errorCode)
        {
            if (_downloadDlg != null)
            {
                _downloadDlg.ShowDownloadError(errorCode);
            }
            else
            {
                DownloadTimePickDlg.ShowDownloadError(_parentHwnd, errorCode, _skinType);
            }
        }

        public void ShowCenterDownloadError(int errorCode)
        {
            // Always reports on the parent window, even while the download dialog is open.
            DownloadTimePickDlg.ShowDownloadError(_parentHwnd, errorCode, _skinType);
        }

        private void ShowError(string message)
        {
            DorderixMessageBox.Show(_parentHwnd, message, GlobalInfo.GetControlText(STR_PROMPT),
                MessageBoxButton.OK, MessageBoxImage.Error, _skinType);
        }
        #endregion

        #region 鼠标
        private void rulerArea_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The drawing is sized to rulerArea, so every resize redraws. This also covers the
            // first layout, when ActualWidth stops being 0.
            Redraw();
        }

        /// <summary>
        /// 点击标签打开标签对话框；点击录像行选中该录像，并把选中时间移到点击处，再通知选中的录像和时间
        /// </summary>
        private void rulerArea_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Focus();
            Point point = e.GetPosition(rulerArea);
            // Maps y to a camera row below the ruler and the merged row. For y = 60: (60 - 34) /
            // 18 = 1.44, truncated to 1, then minus 1 gives row 0, drawn from 52 to 70. Clicks in
            // the merged row (y 34 to 52) and in the ruler both give -1, because truncation goes
            // toward zero.
            int row = (int)((point.Y - RULER_HEIGHT) / ROW_HEIGHT) - 1;
            if (row >= 0 && row < CameraRecordList.Count)
            {
                //点在画出的标签上只打开标签对话框
                CameraRecord record = CameraRecordList[row];
                double y = RULER_HEIGHT + ROW_HEIGHT * (row + 1);
                foreach (RecordLabel label in record.RecordLabelList)
                {
                    Rect rect;
                    // Hit-testing uses the same GetLabelImage as drawing, so only icons that are
                    // actually drawn can be clicked. The first matching label wins.
                    if (GetLabelImage(label, y, record == _selectedRecord, out rect) != null && rect.Contains(point))
                    {
                        ShowLabelDlg(record, label);
                        return;
                    }
                }
            }
            // A click on the ruler or on the merged row keeps the current selection but still
            // moves the time.
            if (row >= 0 && row < CameraRecordList.Count && _selectedRecord != CameraRecordList[row])
            {
                _selectedRecord = CameraRecordList[row];
                if (SelectedCameraRecordChanged != null)
                {
                    SelectedCameraRecordChanged(_selectedRecord);
                }
            }

            // The time comes from the ruler as laid out by the last Redraw.
            DateTime time = _ruler.GetOffsetTime(point.X);
            foreach (CameraRecord record in CameraRecordList)
            {
                // With IsSync, every record jumps to the clicked time. Otherwise only the selected
                // record moves, and with nothing selected no record moves.
                if (IsSync || record == _selectedRecord)
                {
                    record.VideoTime = time;
                }
            }
            SelectedDate = time.Date;
            // The setter redraws with the clicked time at the center, so the content scrolls under
            // the pointer.
            SelectedTime = time;
            if (RecordVideoTimeChanged != null && (IsSync || _selectedRecord != null))
            {
                // ID 0 is sent when no record is selected, which can happen here only in sync
                // mode.
                RecordVideoTimeChanged((_selectedRecord != null) ? _selectedRecord.ID : 0, time, IsSync);
            }
        }

        private void rulerArea_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel up zooms in. Every other delta, including 0, zooms out.
            if (e.Delta > 0)
            {
                ZoomInScale();
            }
            else
            {
                ZoomOutScale();
            }
        }

        private void rulerArea_MouseLeave(object sender, MouseEventArgs e)
        {
            previewPopup.IsOpen = false;
        }
        #endregion

        #region 绘制
        /// <summary>
        /// 各缩放级别下标尺显示的总时长
        /// </summary>
        private static TimeSpan GetSpan(ScaleDegree degree)
        {
            // The span shown across the full ruler width. The default case covers OneWeek and any
            // other value.
            switch (degree)
            {
                case ScaleDegree.FiveMinutes: return TimeSpan.FromMinutes(5);
                case ScaleDegree.TenMinutes: return TimeSpan.FromMinutes(10);
                case ScaleDegree.HalfHour: return TimeSpan.FromMinutes(30);
                case ScaleDegree.OneHour: return TimeSpan.FromHours(1);
                case ScaleDegree.TwoHours: return TimeSpan.FromHours(2);
                case ScaleDegree.SixHours: return TimeSpan.FromHours(6);
                case ScaleDegree.OneDay: return TimeSpan.FromDays(1);
                case ScaleDegree.TwoDays: return TimeSpan.FromDays(2);
                case ScaleDegree.ThreeDays: return TimeSpan.FromDays(3);
                default: return TimeSpan.FromDays(7);
            }
        }

        /// <summary>
        /// 刻度间隔，只用分钟、小时或天中的一种单位（RulerTick 的要求）
        /// </summary>
        private static TimeSpan GetTickScale(ScaleDegree degree)
        {
            // Every level yields 5 to 7 ticks across the span. OneHour with 10-minute ticks gives
            // 6, and OneWeek with 1-day ticks gives 7.
            switch (degree)
            {
                case ScaleDegree.FiveMinutes: return TimeSpan.FromMinutes(1);
                case ScaleDegree.TenMinutes: return TimeSpan.FromMinutes(2);
                case ScaleDegree.HalfHour: return TimeSpan.FromMinutes(5);
                case ScaleDegree.OneHour: return TimeSpan.FromMinutes(10);
                case ScaleDegree.TwoHours: return TimeSpan.FromMinutes(20);
                case ScaleDegree.SixHours: return TimeSpan.FromHours(1);
                case ScaleDegree.OneDay: return TimeSpan.FromHours(4);
                case ScaleDegree.TwoDays: return TimeSpan.FromHours(8);
                case ScaleDegree.ThreeDays: return TimeSpan.FromHours(12);
                default: return TimeSpan.FromDays(1);
            }
        }

        private void Redraw()
        {
            double width = rulerArea.ActualWidth;
            double height = rulerArea.ActualHeight;
            // Before layout, or while the area is collapsed, the size is 0. Nothing is drawn, and
            // the previous image stays.
            if (width <= 0 || height <= 0)
            {
                return;
            }

            TimeSpan span = GetSpan(_scaleDegree);
            TimeSpan tick = GetTickScale(_scaleDegree);
            _ruler.Left = 0;
            _ruler.Width = width;
            _ruler.TimeScale = tick;
            // Pixel width of one tick interval. At a width of 600 and OneHour, 600 × 600 s / 3600
            // s = 100 px per 10-minute tick.
            _ruler.ScaleWidth = width * tick.TotalSeconds / span.TotalSeconds;
            _ruler.VideoTime = _selectedTime;
            // Runs after all the ruler inputs above are set, because OffsetTimeList, which is
            // drawn below, comes from this call.
            _ruler.CalcOffsetTimeList();
            // Reset before this pass; DrawPeriods then sets IsRedrawn on each period it draws.
            _toolLine.ResetRedrawStatus();

            Color skinColor = SkinUtility.GetSkinColor(_skinType);
            Pen tickPen = new Pen(Brushes.Gray, 1);
            DrawingGroup group = new DrawingGroup();
            using (DrawingContext dc = group.Open())
            {
                // A transparent rectangle fixes the drawing's bounds to the whole area. Without
                // it, the DrawingImage would shrink to its content, and drawn offsets would no
                // longer match mouse positions.
                dc.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, width, height));

                // 刻度和刻度时间
                string format = (tick.Days > 0) ? "MM-dd" : "HH:mm";
                // Tick labels show month and day when the interval is whole days (OneWeek), and
                // hour and minute otherwise.
                foreach (OffsetTimePair pair in _ruler.OffsetTimeList)
                {
                    dc.DrawLine(tickPen, new Point(pair.Offset, RULER_HEIGHT - TICK_HEIGHT), new Point(pair.Offset, RULER_HEIGHT));
                    dc.DrawText(CreateText(pair.Time.ToString(format), Brushes.Gray, _ruler.FontEMSize),
                        new Point(pair.Offset + 2, RULER_HEIGHT - TICK_HEIGHT - _ruler.FontEMSize - 4));
                }

                // 合并行，不区分类型
                DrawPeriods(dc, _toolLine.SumRecord.PeriodList, RULER_HEIGHT, true);

                for (int i = 0; i < CameraRecordList.Count; i++)
                {
                    CameraRecord record = CameraRecordList[i];
                    // Camera row i starts one row below the merged row, so row 0 starts at y = 34
                    // + 18 = 52.
                    double y = RULER_HEIGHT + ROW_HEIGHT * (i + 1);
                    bool isSelected = (record == _selectedRecord);
                    // The selected row gets a full-width highlight under its periods, but only
                    // when the tool line provides a brush.
                    if (isSelected && _toolLine.SelectedTimeLineBrush != null)
                    {
                        dc.DrawRectangle(_toolLine.SelectedTimeLineBrush, null, new Rect(0, y, width, ROW_HEIGHT));
                    }
                    DrawPeriods(dc, record.PeriodList, y, false);
                    DrawLocks(dc, record.ID, y);
                    DrawLabels(dc, record, y, isSelected);
                    if (record.Camera != null && !string.IsNullOrEmpty(record.Camera.Name))
                    {
                        dc.DrawText(CreateText(record.Camera.Name, Brushes.Black, _ruler.FontEMSize), new Point(2, y + 2));
                    }
                }

                // 中心线和时间滑块
                _tickPoint.CalcDimension(_ruler.CenterPoint.X, height);
                // The center line runs the full height in the skin color. The time box uses
                // ToolLineBrush when it is set, and the skin color otherwise.
                Brush skinBrush = new SolidColorBrush(skinColor);
                dc.DrawLine(new Pen(skinBrush, 1), _tickPoint.StartPoint, _tickPoint.EndPoint);
                dc.DrawRoundedRectangle(_toolLine.ToolLineBrush ?? skinBrush, null, _tickPoint.PanRect, _tickPoint.Radius, _tickPoint.Radius);
                dc.DrawText(CreateText(_selectedTime.ToString("yyyy-MM-dd HH:mm:ss"), Brushes.White, _ruler.FontEMSize + 1),
                    _tickPoint.TimeRect.TopLeft);
            }
            // A new DrawingImage replaces the old one on every redraw.
            rulerImage.Source = new DrawingImage(group);
        }

        /// <summary>
        /// 画一行录像段：合并行用录像底图，摄像头行用已选中类型的颜色，未选中的类型不画
        /// </summary>
        private void DrawPeriods(DrawingContext dc, List<TimePeriod> periods, double y, bool isSum)
        {
            foreach (TimePeriod period in periods)
            {
                // All merged-row periods use TimeLineBrush, with SteelBlue as the fallback when it
                // is null.
                Brush brush = _toolLine.TimeLineBrush;
                if (!isSum)
                {
                    bool selected;
                    // Types never registered through AddVideoType are still drawn, using the
                    // default brush.
                    if (_typeSelected.TryGetValue(period.RecordType, out selected) && !selected)
                    {
                        continue;
                    }
                    SolidColorBrush typeBrush;
                    if (_typeBrushes.TryGetValue(period.RecordType, out typeBrush))
                    {
                        brush = typeBrush;
                    }
                }
                DrawSpan(dc, brush ?? Brushes.SteelBlue, period.StartTime, period.EndTime, y);
                period.IsRedrawn = true;
            }
        }

        private void DrawLocks(DrawingContext dc, long recordID, double y)
        {
            foreach (var item in _locks.Values)
            {
                if (item.Key == recordID)
                {
                    // Lock ranges use RepeatRecordBrush and are drawn over the type-colored
                    // periods of the same row.
                    DrawSpan(dc, _toolLine.RepeatRecordBrush, item.Value.StartTime, item.Value.EndTime, y);
                }
            }
        }

        private void DrawSpan(DrawingContext dc, Brush brush, DateTime start, DateTime end, double y)
        {
            // Clipped to the ruler. A period that starts before the visible range begins at x 0,
            // and a span fully outside the ruler gives right ≤ left and is skipped.
            double left = Math.Max(_ruler.Left, _ruler.GetTimeOffset(start));
            double right = Math.Min(_ruler.Width, _ruler.GetTimeOffset(end));
            if (right > left)
            {
                // Inset 3 px at the top and bottom of the 18 px row, which leaves 12 px bars.
                dc.DrawRectangle(brush, null, new Rect(left, y + 3, right - left, ROW_HEIGHT - 6));
            }
        }

        private void DrawLabels(DrawingContext dc, CameraRecord record, double y, bool isSelected)
        {
            foreach (RecordLabel label in record.RecordLabelList)
            {
                Rect rect;
                ImageSource image = GetLabelImage(label, y, isSelected, out rect);
                if (image != null)
                {
                    dc.DrawImage(image, rect);
                }
            }
        }

        /// <summary>
        /// 标签的图片和所画位置，无样式、无图片或不在标尺内时返回 null，不画
        /// </summary>
        private ImageSource GetLabelImage(RecordLabel label, double y, bool isSelected, out Rect rect)
        {
            LabelInfo style;
            // x is the icon's left edge, half a label width left of the label time.
            double x = _ruler.GetTimeOffset(label.Time) - LABEL_SIZE / 2;
            rect = new Rect(x, y + (ROW_HEIGHT - LABEL_SIZE) / 2, LABEL_SIZE, LABEL_SIZE);
            //只画标尺内的标签，画到左边以外会撑大图像，点击对应的时间随之错位
            if (!_labelStyles.TryGetValue(label.LabelInfo.Type, out style) || x < _ruler.Left || x + LABEL_SIZE > _ruler.Width)
            {
                return null;
            }
            // The selected row uses SelectedPic. Either picture may be null, and a null picture is
            // likewise not drawn and not clickable.
            return isSelected ? style.SelectedPic : style.NormalPic;
        }

        private FormattedText CreateText(string text, Brush brush, double size)
        {
            // Pixels per dip taken from this control keep the text correctly scaled on high-DPI
            // displays.
            return new FormattedText(text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                new Typeface(GlobalInfo.GetGlobalOrDefFontFamily()), size, brush, VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }
        #endregion
    }
}
