/*
 * Modal dialog for picking a download start and end time, skinned by a colour scheme and localised
 * from GlobalInfo's shared dictionary. The caller passes the initial range to the constructor and
 * may set a CheckTimesHandler and a time bar control. That handler checks, and may adjust, both
 * times once when the window loads and again when OK is pressed, and only a passing check closes
 * the dialog with DialogResult true. While the dialog is shown, a native window given through
 * OwnerHwnd is disabled, and it is enabled again when the dialog closes. Error codes are mapped to
 * localised prompt strings and shown in MessageBoxEx boxes owned either by this dialog or by a
 * native handle.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;
using WPFComponent.Model;
using WPFComponent.Common;
using LogHelper = WPFComponent.Common.LogHelper;

namespace WPFComponent
{
    /// <summary>
    /// DownloadTimePickDlg.xaml 的交互逻辑
    /// </summary>
    public partial class DownloadTimePickDlg : Window, ISkinable
    {
        /// <summary>
        /// DateTime.Now in the metadata is evaluated once, when the static field is initialised. So
        /// the default is the time the type was first initialised, not the time each dialog opens.
        /// </summary>
        public static readonly DependencyProperty StartTimeProperty = DependencyProperty.Register("StartTime", typeof(DateTime), typeof(DownloadTimePickDlg), new PropertyMetadata(DateTime.Now));
        public static readonly DependencyProperty EndTimeProperty = DependencyProperty.Register("EndTime", typeof(DateTime), typeof(DownloadTimePickDlg), new PropertyMetadata(DateTime.Now));

        /// <summary>
        /// The skin properties below are all filled by SetSkinType and exist so the XAML can bind
        /// the title bar and the Close, OK and Cancel button visuals to the current skin.
        /// </summary>
        public static readonly DependencyProperty TitleBrushProperty = DependencyProperty.Register("TitleBrush", typeof(Brush), typeof(DownloadTimePickDlg), new PropertyMetadata(null));
        public static readonly DependencyProperty CloseNormalImageProperty = DependencyProperty.Register("CloseNormalImage", typeof(ImageSource), typeof(DownloadTimePickDlg), new PropertyMetadata(null));
        public static readonly DependencyProperty CloseHoverImageProperty = DependencyProperty.Register("CloseHoverImage", typeof(ImageSource), typeof(DownloadTimePickDlg), new PropertyMetadata(null));
        public static readonly DependencyProperty ClosePressedImageProperty = DependencyProperty.Register("ClosePressedImage", typeof(ImageSource), typeof(DownloadTimePickDlg), new PropertyMetadata(null));

        public static readonly DependencyProperty OKNormalImageProperty = DependencyProperty.Register("OKNormalImage", typeof(ImageSource), typeof(DownloadTimePickDlg), new PropertyMetadata(null));
        public static readonly DependencyProperty OKHoverImageProperty = DependencyProperty.Register("OKHoverImage", typeof(ImageSource), typeof(DownloadTimePickDlg), new PropertyMetadata(null));
        public static readonly DependencyProperty OKPressedImageProperty = DependencyProperty.Register("OKPressedImage", typeof(ImageSource), typeof(DownloadTimePickDlg), new PropertyMetadata(null));

        public static readonly DependencyProperty CancelNormalBrushProperty = DependencyProperty.Register("CancelNormalBrush", typeof(ImageBrush), typeof(DownloadTimePickDlg), new PropertyMetadata(null));
        public static readonly DependencyProperty CancelFocusedBrushProperty = DependencyProperty.Register("CancelFocusedBrush", typeof(ImageBrush), typeof(DownloadTimePickDlg), new PropertyMetadata(null));
        public static readonly DependencyProperty CancelHoverBrushProperty = DependencyProperty.Register("CancelHoverBrush", typeof(ImageBrush), typeof(DownloadTimePickDlg), new PropertyMetadata(null));
        public static readonly DependencyProperty CancelPressedBrushProperty = DependencyProperty.Register("CancelPressedBrush", typeof(ImageBrush), typeof(DownloadTimePickDlg), new PropertyMetadata(null));
        public static readonly DependencyProperty CancelDisabledBrushProperty = DependencyProperty.Register("CancelDisabledBrush", typeof(ImageBrush), typeof(DownloadTimePickDlg), new PropertyMetadata(null));
        public static readonly DependencyProperty CancelHoverTextBrushProperty = DependencyProperty.Register("CancelHoverTextBrush", typeof(SolidColorBrush), typeof(DownloadTimePickDlg), new PropertyMetadata(null));
        public static readonly DependencyProperty CancelPressedTextBrushProperty = DependencyProperty.Register("CancelPressedTextBrush", typeof(SolidColorBrush), typeof(DownloadTimePickDlg), new PropertyMetadata(null));

        /// <summary>
        /// Error codes accepted by ShowDownloadError. Any other non-zero value, such as 1 or 2,
        /// falls into the default branch with a fixed fallback message.
        /// </summary>
        private const int SUCCESS = 0;
        private const int ENDEARLYSTART = 3;
        private const int INVALIDSTART = 4;
        private const int INVALIDEND = 5;
        private const int SEGMENTPICK = 6;
        private const int INVALIDTIME = 7;
        private const int NODOWNLOADRIGHT = 8;

        /// <summary>
        /// Keys looked up in the language dictionary through GlobalInfo.GetControlText. A key
        /// missing from the dictionary gives an empty string, so the prompt shows no text.
        /// </summary>
        private const string PROMPT_KEY = "StrPrompt";
        private const string ENDEARLYSTART_KEY = "StrEndEarlierStart";
        private const string INVALIDSTART_KEY = "StrStartInvalid";
        private const string INVALIDEND_KEY = "StrEndInvalid";
        private const string SEGMENTPICK_KEY = "StrSegmentsPickInvalid";
        private const string INVALIDTIME_KEY = "StrInvalidTime";
        private const string NODOWNLOADRIGHT_KEY= "StrNoDownloadRight";

        private const string STR_PROMPT = "StrPrompt";
        private const string STR_END_START = "StrEndEarlierStart";
        private const string STR_START_INVALID = "StrStartInvalid";
        private const string STR_END_INVALID = "StrEndInvalid";

        /// <summary>
        /// Optional validator run by CheckTime. When it is null, every check passes.
        /// </summary>
        public CheckTimesHandler CheckDownloadTimes
        {
            set
            {
                _checkDownloadTimes = value;
            }
        }

        /// <summary>
        /// Control passed through to the validator as its first argument. The dialog itself never
        /// reads it.
        /// </summary>
        public System.Windows.Controls.Control TimeBar
        {
            set
            {
                _timeBar = value;
            }
        }

        /// <summary>
        /// Native handle of the window disabled while this dialog is loaded. IntPtr.Zero means
        /// there is nothing to disable or re-enable.
        /// </summary>
        public IntPtr OwnerHwnd
        {
            get
            {
                return _ownerHwnd;
            }
            set
            {
                _ownerHwnd = value;
            }
        }

        public DateTime StartTime
        {
            get
            {
                return (DateTime)GetValue(StartTimeProperty);
            }
            set
            {                
                SetValue(StartTimeProperty, value);
            }
        }

        public DateTime EndTime
        {
            get
            {
                return (DateTime)GetValue(EndTimeProperty);
            }
            set
            {
                SetValue(EndTimeProperty, value);
            }
        }

        /// <summary>
        /// A failure while setting StartTime is logged, and EndTime is still assigned afterwards.
        /// </summary>
        private void InitDownloadTime(DateTime startTime, DateTime endTime)
        {
            try
            {
                StartTime = startTime;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Error("DownloadTimePickDlg.InitDownloadTime " + ex.ToString());
            }
            EndTime = endTime;
        }

        private CheckTimesHandler _checkDownloadTimes = null;
        private System.Windows.Controls.Control _timeBar = null;
        private IntPtr _ownerHwnd = IntPtr.Zero;
        private SkinType _skinType = SkinType.Red;

        /// <summary>
        /// InitializeComponent must run before SetSkinType, because SetSkinType calls into
        /// StartPicker and EndPicker, which exist only after the XAML is loaded. The language
        /// dictionary is merged first so localised strings resolve when the skin is applied.
        /// </summary>
        public DownloadTimePickDlg(DateTime startTime, DateTime endTime)
        {
            InitDownloadTime(startTime, endTime);
            this.InitializeComponent();
            GlobalInfo.SetCurrentLanguage(this.Resources);
            this.SetSkinType(SkinType.Red);
        }

        /// <summary>
        /// 检查当前时间和剩余下载时间
        /// </summary>
        /// <returns>如果检查通过，则返回true，如果不通过，则返回false。</returns>
        private bool CheckTime()
        {
            // With no handler set, ret stays true and the times are left untouched.
            bool ret = true;
            if (_checkDownloadTimes != null)
            {
                // The dependency property values are copied into locals because properties cannot
                // be passed by ref. The handler works on the copies.
                DateTime startTime = StartTime;
                DateTime endTime = EndTime;
                ret = _checkDownloadTimes(_timeBar, ref startTime, ref endTime);
                // Adjusted times are written back only when the handler accepts them, so a
                // rejected check leaves the displayed range unchanged.
                if (ret == true)
                {
                    StartTime = startTime;
                    EndTime = endTime;
                }

            }
            return ret;
        }

        /// <summary>
        /// 保证开始时间小于结束时间
        /// </summary>
        /// <returns>如果是，则返回true，如果不是，则返回false。</returns>
        private bool CheckStartEndTime()
        {
            // Equal times count as invalid. For example, 10:00 to 10:00 gives Compare == 0, so the
            // method returns false.
            int ret = DateTime.Compare(this.StartTime, this.EndTime);
            if (ret >= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 弹出提示
        /// </summary>
        private void ShowPromptTip(string title, string message,
            MessageBoxImage image = MessageBoxImage.Asterisk,
            SkinType skinType = SkinType.Red)
        {
            // Blocks until the box is closed. Owning it by this dialog keeps it on top of the
            // dialog.
            MessageBoxEx msgbox = new MessageBoxEx(message, image);
            msgbox.SetSkinType(skinType);
            msgbox.Title = title;
            msgbox.Owner = this;
            msgbox.ShowDialog();
        }

        /// <summary>
        /// Static variant for callers that hold only a native window handle. It sets the box's
        /// owner through WindowInteropHelper and centres the box over that handle before showing it
        /// modally.
        /// </summary>
        public static void ShowPromptTip(IntPtr ownerHwnd, string title, string message,
            MessageBoxImage image = MessageBoxImage.Asterisk,
            SkinType skinType = SkinType.Red)
        {
            MessageBoxEx msgbox = new MessageBoxEx(message, image);
            msgbox.SetSkinType(skinType);
            msgbox.Title = title;
            WindowInteropHelper helper = new WindowInteropHelper(msgbox);
            helper.Owner = ownerHwnd;
            Utility.CenterWindow(msgbox, ownerHwnd);
            msgbox.ShowDialog();
        }

        #region 事件处理函数
        /// <summary>
        /// The dialog stays open when the check fails. The handler is the only part of this path
        /// that can reject the range.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            bool check = CheckTime();
            if (check == true)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Lets the user drag the window by the border, which matters because the XAML supplies its
        /// own title bar and close button.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        #endregion

        /// <summary>
        /// Sets a native window as this dialog's owner, for hosts that are not WPF windows.
        /// </summary>
        public void SetParentWnd(IntPtr parentWnd)
        {
            WindowInteropHelper helper = new WindowInteropHelper(this);
            helper.Owner = parentWnd;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (_ownerHwnd != IntPtr.Zero)
            {
                // The owner stays disabled until Window_Closed re-enables it, so closing through
                // any path restores it.
                Utility.EnableWindow(_ownerHwnd, (int)Utility.WinEnableMode.Disable);
            }
            // Runs the validator once on load so it can adjust the initial times. The result is
            // ignored because nothing needs to be rejected at this point.
            CheckTime();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            if (_ownerHwnd != IntPtr.Zero)
            {
                Utility.EnableWindow(_ownerHwnd, (int)Utility.WinEnableMode.Enable);
            }
        }

        /// <summary>
        /// 显示错误信息，错误码不为0时弹出提示
        /// </summary>
        /// <param name="errorNo">错误码</param>
        public void ShowDownloadError(int errorNo)
        {
            if (errorNo != SUCCESS)
            {
                // The title is always the prompt string. The message starts as the
                // end-earlier-than-start text, which is what both SUCCESS (unreachable here) and
                // ENDEARLYSTART keep.
                string title = GlobalInfo.GetControlText(PROMPT_KEY);
                string message = GlobalInfo.GetControlText(ENDEARLYSTART_KEY);

                switch (errorNo)
                {
                    case SUCCESS:
                        break;
                    case ENDEARLYSTART:
                        break;
                    case INVALIDSTART:
                        message = GlobalInfo.GetControlText(INVALIDSTART_KEY);
                        break;
                    case INVALIDEND:
                        message = GlobalInfo.GetControlText(INVALIDEND_KEY);
                        break;
                    case SEGMENTPICK:
                        message = GlobalInfo.GetControlText(SEGMENTPICK_KEY);
                        break;
                    case INVALIDTIME:
                        message = GlobalInfo.GetControlText(INVALIDTIME_KEY);
                        break;
                    case NODOWNLOADRIGHT:
                        message = GlobalInfo.GetControlText(NODOWNLOADRIGHT_KEY);
                        break;
                    default:
                        message = "不支持此错误码";
                        break;
                }

                // BeginInvoke queues the prompt on the dialog's dispatcher and returns at once, so
                // the call does not block the caller. The lambda reads _skinType when it runs, so
                // a skin change before then is used.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ShowPromptTip(title, message, MessageBoxImage.Asterisk, _skinType);
                }));

            }
        }

        /// <summary>
        /// Static version for callers with only a native handle. It maps only NODOWNLOADRIGHT to
        /// its own text, and every other non-zero code, ENDEARLYSTART included, gets the fixed
        /// fallback message. The prompt is shown synchronously.
        /// </summary>
        public static void ShowDownloadError(IntPtr ownerHwnd, int errorNo, SkinType skinType)
        {
            if (errorNo != SUCCESS)
            {
                string title = GlobalInfo.GetControlText(PROMPT_KEY);
                string message = GlobalInfo.GetControlText(ENDEARLYSTART_KEY);

                switch (errorNo)
                {
                    case NODOWNLOADRIGHT:
                        message = GlobalInfo.GetControlText(NODOWNLOADRIGHT_KEY);
                        break;
                    default:
                        message = "不支持此错误码";
                        break;
                }

                ShowPromptTip(ownerHwnd, title, message, MessageBoxImage.Asterisk, skinType);
            }
        }

        public Brush TitleBrush
        {
            get { return (Brush)GetValue(TitleBrushProperty); }
            set { SetValue(TitleBrushProperty, value); }
        }
        public ImageSource CloseNormalImage
        {
            get { return (ImageSource)GetValue(CloseNormalImageProperty); }
            set { SetValue(CloseNormalImageProperty, value); }
        }
        public ImageSource CloseHoverImage
        {
            get { return (ImageSource)GetValue(CloseHoverImageProperty); }
            set { SetValue(CloseHoverImageProperty, value); }
        }
        public ImageSource ClosePressedImage
        {
            get { return (ImageSource)GetValue(ClosePressedImageProperty); }
            set { SetValue(ClosePressedImageProperty, value); }
        }

        public ImageSource OKNormalImage
        {
            get { return (ImageSource)GetValue(OKNormalImageProperty); }
            set { SetValue(OKNormalImageProperty, value); }
        }
        public ImageSource OKHoverImage
        {
            get { return (ImageSource)GetValue(OKHoverImageProperty); }
            set { SetValue(OKHoverImageProperty, value); }
        }
        public ImageSource OKPressedImage
        {
            get { return (ImageSource)GetValue(OKPressedImageProperty); }
            set { SetValue(OKPressedImageProperty, value); }
        }

        public ImageBrush CancelNormalBrush
        {
            get { return (ImageBrush)GetValue(CancelNormalBrushProperty); }
            set { SetValue(CancelNormalBrushProperty, value); }
        }
        public ImageBrush CancelFocusedBrush
        {
            get { return (ImageBrush)GetValue(CancelFocusedBrushProperty); }
            set { SetValue(CancelFocusedBrushProperty, value); }
        }
        public ImageBrush CancelHoverBrush
        {
            get { return (ImageBrush)GetValue(CancelHoverBrushProperty); }
            set { SetValue(CancelHoverBrushProperty, value); }
        }
        public ImageBrush CancelPressedBrush
        {
            get { return (ImageBrush)GetValue(CancelPressedBrushProperty); }
            set { SetValue(CancelPressedBrushProperty, value); }
        }
        public ImageBrush CancelDisabledBrush
        {
            get { return (ImageBrush)GetValue(CancelDisabledBrushProperty); }
            set { SetValue(CancelDisabledBrushProperty, value); }
        }
        public SolidColorBrush CancelHoverTextBrush
        {
            get { return (SolidColorBrush)GetValue(CancelHoverTextBrushProperty); }
            set { SetValue(CancelHoverTextBrushProperty, value); }
        }
        public SolidColorBrush CancelPressedTextBrush
        {
            get { return (SolidColorBrush)GetValue(CancelPressedTextBrushProperty); }
            set { SetValue(CancelPressedTextBrushProperty, value); }
        }

        /// <summary>
        /// Applies one skin to the dialog. The image lists are read by position as normal, hover
        /// and pressed (indexes 0 to 2). The auxiliary brush list is read as normal, focused,
        /// hover, pressed and disabled (indexes 0 to 4). It always returns SUCCESS.
        /// </summary>
        public int SetSkinType(SkinType skinType)
        {
            TitleBrush = new SolidColorBrush(SkinUtility.GetSkinColor(skinType));

            List<ImageSource> closeList = SkinUtility.GetCloseImageList(skinType);
            CloseNormalImage = closeList[0];
            CloseHoverImage = closeList[1];
            ClosePressedImage = closeList[2];

            closeList = SkinUtility.GetMainButtonImageList(skinType);
            OKNormalImage = closeList[0];
            OKHoverImage = closeList[1];
            OKPressedImage = closeList[2];

            List<Brush> brushList = SkinUtility.GetAuxButtonBrushList(skinType);
            // The "as" casts leave a property null whenever SkinUtility returns a brush of another
            // type.
            CancelNormalBrush = brushList[0] as ImageBrush;
            CancelFocusedBrush = brushList[1] as ImageBrush;
            CancelHoverBrush = brushList[2] as ImageBrush;
            CancelPressedBrush = brushList[3] as ImageBrush;
            CancelDisabledBrush = brushList[4] as ImageBrush;

            Brush brushHoverText = null, brushPressedText = null;
            SkinUtility.GetCancelTextBrush(skinType, ref brushHoverText, ref brushPressedText);
            CancelHoverTextBrush = brushHoverText as SolidColorBrush;
            CancelPressedTextBrush = brushPressedText as SolidColorBrush;

            StartPicker.SetSkinType(skinType);
            EndPicker.SetSkinType(skinType);
            // Stored so later error prompts from ShowDownloadError use the same skin as the
            // dialog.
            _skinType = skinType;

            return SUCCESS;
        }
    }
}
