/*
 * Status bar control for a playback window. It cuts its two close-button images from one sprite
 * and switches several buttons and a record-time label between visible and collapsed. It lays the
 * visible ones out left to right by passing a running left offset through ref parameters. It
 * forwards record and sound clicks as Win32 messages to a window handle supplied by the host. Set
 * visibility before calling the position methods, because positioning skips any control that is
 * not Visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WPFComponent.Common;
using LogHelper = WPFComponent.Common.LogHelper;

namespace WPFComponent.Playback
{
    /// <summary>
    /// WindowStatusBar.xaml 的交互逻辑
    /// </summary>
    public partial class WindowStatusBar : UserControl
    {
        /// <summary>
        /// Both image properties are registered without default metadata, so they stay null until
        /// the constructor assigns the cropped images.
        /// </summary>
        public static readonly DependencyProperty NormalCloseProperty = DependencyProperty.Register("NormalClose",
                                                                        typeof(ImageSource),
                                                                        typeof(WindowStatusBar));
        public static readonly DependencyProperty HotCloseProperty = DependencyProperty.Register("HotClose",
            typeof(ImageSource),
            typeof(WindowStatusBar));
        public WindowStatusBar()
        {
            // Making the control its own DataContext lets bindings in its markup resolve against
            // this instance's properties, such as the two close images.
            DataContext = this;
            InitializeComponent();
            BitmapImage srcImage = new BitmapImage(new Uri("pack://Application:,,,/WPFComponent;component/Playback/Resources/img_status_close.png", UriKind.Absolute));
            // The sprite holds two 19x19 cells side by side: normal at x=0 and hot at x=19. The
            // source image must therefore be at least 38 by 19 pixels for both crops to fit.
            CroppedBitmap normalImage = new CroppedBitmap(srcImage, new Int32Rect(0, 0, 19, 19));
            NormalClose = normalImage;
            CroppedBitmap hotImage = new CroppedBitmap(srcImage, new Int32Rect(19, 0, 19, 19));
            HotClose = hotImage;
        }
        public ImageSource NormalClose
        {
            get { return (ImageSource)GetValue(NormalCloseProperty); }
            set { SetValue(NormalCloseProperty, value); }
        }
        public ImageSource HotClose
        {
            get { return (ImageSource)GetValue(HotCloseProperty); }
            set { SetValue(HotCloseProperty, value); }
        }
        public void ShowCloseBtn(bool isShow)
        {           
            SetControlVisibility(btnClose, isShow);                   
        }

        public void SetRecText(string text)
        {
            this.txtRecordTime.Content = text;
        }
        public void SetRecLabelVisibility(bool isShow)
        {
            SetControlVisibility(txtRecordTime, isShow);
        }
        /// <summary>
        /// The caller passes the same left variable to each Set...Pos call in display order. Each
        /// visible control advances it past itself.
        /// </summary>
        public void SetRecLabelPos(ref double left)
        {
            SetControlPos(txtRecordTime, ref left);
        }
        public void SetSoundVisibility(bool isShow)
        {
            SetControlVisibility(this.btnSound, isShow);
        }
        public void SetSoundPos(ref double left)
        {
            SetControlPos(btnSound, ref left);
        }
        public void SetAlarmVisible(bool isShow)
        {
            SetControlVisibility(btnAlarm, isShow);
        }
        public void SetAlarmPos(ref double left)
        {
            SetControlPos(btnAlarm, ref left);
        }
        public void SetImportantVisibility(bool isShow)
        {
            SetControlVisibility(btnImportant, isShow);
        }
        public void SetImportantPos(ref double left)
        {
            SetControlPos(this.btnImportant, ref left);
        }
        public void SetRecCutVisibility(bool isShow)
        {
            SetControlVisibility(this.btnRecordCut, isShow);
        }
        public void SetRecCutPos(ref double left)
        {
            SetControlPos(this.btnRecordCut, ref left);
        }
        public void SetRecButtonVisibility(bool isShow)
        {
            SetControlVisibility(this.btnRecord, isShow);
            string s = "SetRecButtonVisibility(" + isShow.ToString() + ")";
            LogHelper.Log.Error(s);
        }
        public void SetRecButtonPos(ref double left)
        {
            SetControlPos(this.btnRecord, ref left);
        }
        /// <summary>
        /// Collapsed, rather than Hidden, frees the control's layout space as well as hiding it.
        /// </summary>
        private void SetControlVisibility(Control control, bool isShow)
        {
            if (isShow)
            {
                control.Visibility = Visibility.Visible;
            }
            else
            {
                control.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// For a visible control 30 wide with left at 10, Margin.Left becomes 10 and left becomes
        /// 44. A control that is not visible keeps its margin and leaves left unchanged.
        /// </summary>
        private void SetControlPos(Control control, ref double left)
        {
            if (control.Visibility == Visibility.Visible)
            {
                // Thickness is a struct, so the margin is copied, changed and assigned back; only
                // the left side changes.
                Thickness margin = control.Margin;
                double width = control.Width;
                margin.Left = left;
                control.Margin = margin;
                left += width;
                left += 4;// 每个控件的空白部分是 4 个像素点。
            }
        }
        /// <summary>
        /// Stays IntPtr.Zero until SetMessageReceiver is called, so clicks before that are sent to
        /// a zero handle.
        /// </summary>
        private IntPtr _messageReceiver = IntPtr.Zero;
        public void SetMessageReceiver(IntPtr hWnd)
        {
            _messageReceiver = hWnd;
        }

        public const int DUIPM_COMMAND = 0x1400;
        private void btnRecord_Click(object sender, RoutedEventArgs e)
        {
            // Sends DUIPM_COMMAND with wParam 9 and lParam 0 to the stored receiver.
            Utility.Win32_SendMessage(_messageReceiver, new IntPtr(DUIPM_COMMAND), new IntPtr(9), new IntPtr(0));
        }

        private void btnSound_Click(object sender, RoutedEventArgs e)
        {
            // Same message as the record button, with wParam 4.
            Utility.Win32_SendMessage(_messageReceiver, new IntPtr(DUIPM_COMMAND), new IntPtr(4), new IntPtr(0));
        }

       
    }
}
