/*
 * Shows a dialog where the user picks a start and end time and confirms a lock-record request. The
 * work itself is done by a LockRecordHandler delegate that the caller supplies along with a
 * VideoTimeBar, both through write-only properties. Pressing OK passes the time bar and the two
 * times to that delegate, and the dialog closes with a true DialogResult only when the delegate
 * returns 0. Skinning fills brush and image dependency properties from SkinUtility and passes the
 * skin on to the two date pickers. When an owner handle is given, Utility.EnableWindow is called
 * for the owner on load and again on close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

using WPFComponent.Model;
using WPFComponent.Common;

namespace WPFComponent
{
    /// <summary>
    /// LockRecordDlg.xaml 的交互逻辑
    /// </summary>
    public partial class LockRecordDlg : Window,ISkinable
    {
        /// <summary>
        /// The default is DateTime.Now, read once when the type's static fields are initialized, so
        /// every dialog that never sets StartTime starts from that same moment rather than from the
        /// time it is opened.
        /// </summary>
        public static readonly DependencyProperty StartTimeProperty = DependencyProperty.Register(
            "StartTime", typeof(DateTime), typeof(LockRecordDlg),
            new PropertyMetadata(DateTime.Now));
        /// <summary>
        /// Same once-evaluated DateTime.Now default as StartTime, so both times start equal unless
        /// something sets them.
        /// </summary>
        public static readonly DependencyProperty EndTimeProperty = DependencyProperty.Register(
            "EndTime", typeof(DateTime), typeof(LockRecordDlg),
            new PropertyMetadata(DateTime.Now));
        /// <summary>
        /// Wrapper over the dependency property; bindings and styles call SetValue directly and
        /// skip these accessors, so any logic added here would not run for them.
        /// </summary>
        public DateTime StartTime
        {
            get { return (DateTime)GetValue(StartTimeProperty); }
            set { SetValue(StartTimeProperty, value); }
        }
        public DateTime EndTime
        {
            get { return (DateTime)GetValue(EndTimeProperty); }
            set { SetValue(EndTimeProperty, value); }
        }

        /// <summary>
        /// Invoked directly when OK is pressed, so the caller must assign it through
        /// LockRecordFunction before the user can click OK.
        /// </summary>
        private LockRecordHandler _lockRecordFunction = null;
        /// <summary>
        /// Passed unchanged as the first argument of the lock call; the dialog never reads it
        /// itself.
        /// </summary>
        private VideoTimeBar _videoTimeBar = null;
        /// <summary>
        /// Zero means no owner; only a non-zero handle leads to the Utility.EnableWindow calls on
        /// load and close.
        /// </summary>
        private IntPtr _ownerHwnd = IntPtr.Zero;

        public LockRecordDlg()
        {
            // InitializeComponent must run first because it creates StartPicker and EndPicker,
            // which SetSkinType uses.
            InitializeComponent();
            GlobalInfo.SetCurrentLanguage(Resources);
            // Red is the starting skin, so every skin property holds a value before the window is
            // shown; a caller can call SetSkinType again to switch.
            SetSkinType(SkinType.Red);
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the borderless window be dragged by this border; WPF allows DragMove only while
            // the left button is down, which this event guarantees.
            DragMove();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // No DialogResult is set, so a ShowDialog caller gets false, the same as any other
            // cancel.
            Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // StartTime and EndTime are read from the dependency properties, so they hold whatever
            // was last set on them, by code or by anything bound to them.
            long result = _lockRecordFunction(_videoTimeBar, StartTime, EndTime);

            // Only a zero result counts as success; for example, a return of 1 leaves the dialog
            // open with the chosen times kept.
            if (result == 0)
            {
                // WPF accepts DialogResult only on a window opened with ShowDialog and throws
                // otherwise, so this dialog must be shown modally.
                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// Write-only: the caller injects the lock operation here and can't read it back.
        /// </summary>
        public LockRecordHandler LockRecordFunction
        {
            set { _lockRecordFunction = value; }
        }

        /// <summary>
        /// Write-only, like LockRecordFunction; whatever is set here is handed to the delegate on
        /// OK.
        /// </summary>
        public VideoTimeBar VideoTimeBar
        {
            set { _videoTimeBar = value; }
        }

        #region ISkinable 成员
        /// <summary>
        /// These skin properties have no default values and stay null until SetSkinType fills them;
        /// the constructor's call takes care of that before the window is shown.
        /// </summary>
        public static readonly DependencyProperty TitleBrushProperty = DependencyProperty.Register(
            "TitleBrush", typeof(Brush), typeof(LockRecordDlg),
            new PropertyMetadata());
        public Brush TitleBrush
        {
            get { return (Brush)GetValue(TitleBrushProperty); }
            set { SetValue(TitleBrushProperty, value); }
        }

        public static readonly DependencyProperty CloseNormalImageProperty = DependencyProperty.Register(
            "CloseNormalImage", typeof(ImageSource), typeof(LockRecordDlg),
            new PropertyMetadata());
        public ImageSource CloseNormalImage
        {
            get { return (ImageSource)GetValue(CloseNormalImageProperty); }
            set { SetValue(CloseNormalImageProperty, value); }
        }

        public static readonly DependencyProperty CloseHoverImageProperty = DependencyProperty.Register(
            "CloseHoverImage", typeof(ImageSource), typeof(LockRecordDlg),
            new PropertyMetadata());
        public ImageSource CloseHoverImage
        {
            get { return (ImageSource)GetValue(CloseHoverImageProperty); }
            set { SetValue(CloseHoverImageProperty, value); }
        }

        public static readonly DependencyProperty ClosePressedImageProperty = DependencyProperty.Register(
            "ClosePressedImage", typeof(ImageSource), typeof(LockRecordDlg),
            new PropertyMetadata());
        public ImageSource ClosePressedImage
        {
            get { return (ImageSource)GetValue(ClosePressedImageProperty); }
            set { SetValue(ClosePressedImageProperty, value); }
        }

        public static readonly DependencyProperty OKNormalImageProperty = DependencyProperty.Register(
            "OKNormalImage", typeof(ImageSource), typeof(LockRecordDlg),
            new PropertyMetadata());
        public ImageSource OKNormalImage
        {
            get { return (ImageSource)GetValue(OKNormalImageProperty); }
            set { SetValue(OKNormalImageProperty, value); }
        }

        public static readonly DependencyProperty OKHoverImageProperty = DependencyProperty.Register(
            "OKHoverImage", typeof(ImageSource), typeof(LockRecordDlg),
            new PropertyMetadata());
        public ImageSource OKHoverImage
        {
            get { return (ImageSource)GetValue(OKHoverImageProperty); }
            set { SetValue(OKHoverImageProperty, value); }
        }

        public static readonly DependencyProperty OKPressedImageProperty = DependencyProperty.Register(
            "OKPressedImage", typeof(ImageSource), typeof(LockRecordDlg),
            new PropertyMetadata());
        public ImageSource OKPressedImage
        {
            get { return (ImageSource)GetValue(OKPressedImageProperty); }
            set { SetValue(OKPressedImageProperty, value); }
        }

        public static readonly DependencyProperty CancelNormalBrushProperty = DependencyProperty.Register(
            "CancelNormalBrush", typeof(Brush), typeof(LockRecordDlg),
            new PropertyMetadata());
        public Brush CancelNormalBrush
        {
            get { return (Brush)GetValue(CancelNormalBrushProperty); }
            set { SetValue(CancelNormalBrushProperty, value); }
        }

        public static readonly DependencyProperty CancelFocusedBrushProperty = DependencyProperty.Register(
            "CancelFocusedBrush", typeof(Brush), typeof(LockRecordDlg),
            new PropertyMetadata());
        public Brush CancelFocusedBrush
        {
            get { return (Brush)GetValue(CancelFocusedBrushProperty); }
            set { SetValue(CancelFocusedBrushProperty, value); }
        }

        public static readonly DependencyProperty CancelHoverBrushProperty = DependencyProperty.Register(
            "CancelHoverBrush", typeof(Brush), typeof(LockRecordDlg),
            new PropertyMetadata());
        public Brush CancelHoverBrush
        {
            get { return (Brush)GetValue(CancelHoverBrushProperty); }
            set { SetValue(CancelHoverBrushProperty, value); }
        }

        public static readonly DependencyProperty CancelPressedBrushProperty = DependencyProperty.Register(
            "CancelPressedBrush", typeof(Brush), typeof(LockRecordDlg),
            new PropertyMetadata());
        public Brush CancelPressedBrush
        {
            get { return (Brush)GetValue(CancelPressedBrushProperty); }
            set { SetValue(CancelPressedBrushProperty, value); }
        }

        public static readonly DependencyProperty CancelDisabledBrushProperty = DependencyProperty.Register(
            "CancelDisabledBrush", typeof(Brush), typeof(LockRecordDlg),
            new PropertyMetadata());
        public Brush CancelDisabledBrush
        {
            get { return (Brush)GetValue(CancelDisabledBrushProperty); }
            set { SetValue(CancelDisabledBrushProperty, value); }
        }

        public static readonly DependencyProperty CancelHoverTextBrushProperty = DependencyProperty.Register(
            "CancelHoverTextBrush", typeof(Brush), typeof(LockRecordDlg),
            new PropertyMetadata());
        public Brush CancelHoverTextBrush
        {
            get { return (Brush)GetValue(CancelHoverTextBrushProperty); }
            set { SetValue(CancelHoverTextBrushProperty, value); }
        }

        public static readonly DependencyProperty CancelPressedTextBrushProperty = DependencyProperty.Register(
            "CancelPressedTextBrush", typeof(Brush), typeof(LockRecordDlg),
            new PropertyMetadata());
        public Brush CancelPressedTextBrush
        {
            get { return (Brush)GetValue(CancelPressedTextBrushProperty); }
            set { SetValue(CancelPressedTextBrushProperty, value); }
        }

        /// <summary>
        /// Fills every skin property for the given skin and then passes the skin on to both
        /// pickers. The list indexes rely on SkinUtility's fixed order: the close and OK lists hold
        /// normal, hover and pressed (3 images), and the cancel list holds normal, focused, hover,
        /// pressed and disabled (5 brushes). Always returns 0.
        /// </summary>
        public int SetSkinType(SkinType skinType)
        {
            // A new SolidColorBrush of the skin color; for example, Blue gives RGB 63,133,228.
            TitleBrush = new SolidColorBrush(SkinUtility.GetSkinColor(skinType));

            var closeImageList = SkinUtility.GetCloseImageList(skinType);
            CloseNormalImage = closeImageList[0];
            CloseHoverImage = closeImageList[1];
            ClosePressedImage = closeImageList[2];

            // The OK button takes the main-command images and Cancel the auxiliary-command
            // brushes, so the two buttons look different in every skin.
            var okImageList = SkinUtility.GetMainButtonImageList(skinType);
            OKNormalImage = okImageList[0];
            OKHoverImage = okImageList[1];
            OKPressedImage = okImageList[2];

            var cancelBrushList = SkinUtility.GetAuxButtonBrushList(skinType);
            CancelNormalBrush = cancelBrushList[0];
            CancelFocusedBrush = cancelBrushList[1];
            CancelHoverBrush = cancelBrushList[2];
            CancelPressedBrush = cancelBrushList[3];
            CancelDisabledBrush = cancelBrushList[4];

            // GetCancelTextBrush overwrites both ref arguments, so these nulls never reach the
            // properties.
            Brush hoverBrush = null;
            Brush pressedBrush = null;
            SkinUtility.GetCancelTextBrush(skinType, ref hoverBrush, ref pressedBrush);
            CancelHoverTextBrush = hoverBrush;
            CancelPressedTextBrush = pressedBrush;

            // The pickers have their own skin setting; without these calls they would keep their
            // previous skin while the dialog changes.
            StartPicker.SetSkinType(skinType);
            EndPicker.SetSkinType(skinType);
            return 0;
        }

        /// <summary>
        /// Set this before the window loads and keep it unchanged until it closes: Window_Loaded
        /// and Window_Closed each read it, and a change in between would send the two calls to
        /// different handles.
        /// </summary>
        public IntPtr OwnerHwnd
        {
            get { return _ownerHwnd; }
            set { _ownerHwnd = value; }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (_ownerHwnd != IntPtr.Zero)
            {
                // Passes 0 for the owner while this dialog is open; Window_Closed passes 1 for the
                // same handle.
                Utility.EnableWindow(_ownerHwnd, 0);
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            if (_ownerHwnd != IntPtr.Zero)
            {
                // Closed fires on every close path (OK, Cancel or the close button), so the owner
                // gets this call after each of them.
                Utility.EnableWindow(_ownerHwnd, 1);
            }
        }
        #endregion
    }
}
