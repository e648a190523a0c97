/*
 * Shows a skinned modal message box in place of the standard WPF one. Each static Show overload
 * builds an instance through the private constructor, which reveals the buttons for the requested
 * MessageBoxButton set, picks an icon, fills in the text and applies a skin. The overload then
 * sets an owner and blocks in ShowDialog. A button handler stores its MessageBoxResult in _result
 * and closes the window, and Show returns that field. Only the handle-based overload stores
 * OwnerHwnd, so only that path makes the Loaded and Closed handlers call Utility.EnableWindow on
 * the parent, with 0 on load and 1 on close.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using WPFComponent.Common;
using LogHelper = WPFComponent.Common.LogHelper;
using WPFComponent.Model;
using System.Windows.Controls;
using System.Windows.Media.Imaging;



namespace WPFComponent
{
    /// <summary>
    /// DorderixMessageBox.xaml 的交互逻辑
    /// </summary>
    public partial class DorderixMessageBox : Window, ISkinable
    {
        /// <summary>
        /// Relative pack URIs into this assembly's resources; the constructor wraps the chosen one
        /// in a relative Uri for a BitmapImage.
        /// </summary>
        private const string INFORMATION = "/WPFComponent;component/Resources/TimeBar控件/TipIcon_Infomation.png";
        private const string WARNING = "/WPFComponent;component/Resources/TimeBar控件/TipIcon_Warning.png";
        private const string ERROR = "/WPFComponent;component/Resources/TimeBar控件/TipIcon_Error.png";
        private const string QUESTION = "/WPFComponent;component/Resources/TimeBar控件/TipIcon_Qustion.png";

        /// <summary>
        /// Stays None unless one of the four button handlers runs, so if the window is closed any
        /// other way Show returns MessageBoxResult.None.
        /// </summary>
        private MessageBoxResult _result = MessageBoxResult.None;
        /// <summary>
        /// Native parent handle; it is non-zero only when assigned through OwnerHwnd, which only
        /// the IntPtr overload of Show does.
        /// </summary>
        private IntPtr _ownerHwnd = IntPtr.Zero;

        private DorderixMessageBox(string messageBoxText, string caption,
            MessageBoxButton button, MessageBoxImage icon, SkinType skinType)
        {
            // InitializeComponent must run first because it creates the named elements (btnOK,
            // promptString, promptImage and the rest) that the following lines touch.
            InitializeComponent();
            GlobalInfo.SetCurrentLanguage(Resources);

            // All four standard MessageBoxButton values are covered, and each branch shows just
            // the buttons whose handlers yield the matching results; for example, YesNoCancel
            // shows Yes, No and Cancel, so Show can return Yes, No or Cancel.
            if (button == MessageBoxButton.OK)
            {
                btnOK.Visibility = Visibility.Visible;
            }
            else if (button == MessageBoxButton.OKCancel)
            {
                btnOK.Visibility = Visibility.Visible;
                btnCancel.Visibility = Visibility.Visible;
            }
            else if (button == MessageBoxButton.YesNo)
            {
                btnYes.Visibility = Visibility.Visible;
                btnNo.Visibility = Visibility.Visible;
            }
            else if (button == MessageBoxButton.YesNoCancel)
            {
                btnYes.Visibility = Visibility.Visible;
                btnNo.Visibility = Visibility.Visible;
                btnCancel.Visibility = Visibility.Visible;
            }

            // Information is the fallback, so MessageBoxImage.None, which matches no case, still
            // gets the information icon.
            string imageName = INFORMATION;
            // WPF gives several MessageBoxImage names the same value, so Warning matches the
            // Exclamation case, Information matches Asterisk, and Error and Stop match Hand; for
            // example, icon = MessageBoxImage.Error selects ERROR.
            switch (icon)
            {
                case MessageBoxImage.Question:
                    imageName = QUESTION;
                    break;

                case MessageBoxImage.Exclamation:
                    imageName = WARNING;
                    break;

                case MessageBoxImage.Asterisk:
                    imageName = INFORMATION;
                    break;

                case MessageBoxImage.Hand:
                    imageName = ERROR;
                    break;
            }

            Title = caption;
            promptString.Text = messageBoxText;
            promptImage.Source = new BitmapImage(new Uri(imageName, UriKind.Relative));
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Skinning runs last, so the title brush, close images and the AuxButtonStyle resource
            // are set before any Show overload displays the window.
            SetSkinType(skinType);
        }

        #region 对外接口
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption = "",
            MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.Asterisk, SkinType skinType = SkinType.Red)
        {
            DorderixMessageBox messageBox = new DorderixMessageBox(messageBoxText, caption, button, icon, skinType);
            messageBox.Owner = owner;
            messageBox.ShowDialog();
            return messageBox._result;
        }

        /// <summary>
        /// Uses the application's main window as owner when an Application exists; otherwise there
        /// is no owner for CenterOwner, so the window is centered on the screen.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption = "",
            MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.Asterisk, SkinType skinType = SkinType.Red)
        {
            DorderixMessageBox messageBox = new DorderixMessageBox(messageBoxText, caption, button, icon, skinType);
            if (Application.Current != null)
            {
                messageBox.Owner = Application.Current.MainWindow;
            }
            else
            {
                messageBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            

            messageBox.ShowDialog();
            return messageBox._result;
        }

        /// <summary>
        /// The native handle becomes the Win32 owner through WindowInteropHelper, because
        /// Window.Owner accepts only a WPF Window. It is also copied into OwnerHwnd so that Loaded
        /// and Closed pass it to EnableWindow.
        /// </summary>
        public static MessageBoxResult Show(IntPtr parent, string messageBoxText, string caption = "",
            MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.Asterisk, SkinType skinType = SkinType.Red)
        {
            DorderixMessageBox messageBox = null;
            try
            {
                messageBox = new DorderixMessageBox(messageBoxText, caption, button, icon, skinType);

            }
            catch (System.Exception ex)
            {
                
                LogHelper.Log.Error("MessageBoxResult.Show " + ex.ToString());

                
            }
          
            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(messageBox);
            // The owner has to be set before ShowDialog so that the modal window is attached to
            // the native parent from the moment it appears.
            helper.Owner = parent;
            Utility.CenterWindow(messageBox, parent);
            messageBox.OwnerHwnd = helper.Owner;
            messageBox.ShowDialog();
            return messageBox._result;
        }
        #endregion

        #region 事件
        /// <summary>
        /// DragMove works only while the left mouse button is down, which this event guarantees.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Each click handler stores its result before calling Close, so the value is already in
        /// place when ShowDialog returns inside Show.
        /// </summary>
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            _result = MessageBoxResult.Yes;
            Close();
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            _result = MessageBoxResult.No;
            Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            _result = MessageBoxResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _result = MessageBoxResult.Cancel;
            Close();
        }
        #endregion

        #region 依赖属性
        /// <summary>
        /// Skin values are dependency properties, so the assignments in SetSkinType raise change
        /// notifications for any bindings; each one is null until SetSkinType runs.
        /// </summary>
        public static readonly DependencyProperty TitleBrushProperty =
            DependencyProperty.Register("TitleBrush", typeof(Brush), typeof(DorderixMessageBox));

        public Brush TitleBrush
        {
            set { this.SetValue(TitleBrushProperty, value); }
            get { return (Brush)this.GetValue(TitleBrushProperty); }
        }

        public static readonly DependencyProperty CloseNormalImageProperty =
        DependencyProperty.Register("CloseNormalImage", typeof(ImageSource), typeof(DorderixMessageBox));

        public ImageSource CloseNormalImage
        {
            set { this.SetValue(CloseNormalImageProperty, value); }
            get { return (ImageSource)this.GetValue(CloseNormalImageProperty); }
        }

        public static readonly DependencyProperty CloseHoverImageProperty =
            DependencyProperty.Register("CloseHoverImage", typeof(ImageSource), typeof(DorderixMessageBox));

        public ImageSource CloseHoverImage
        {
            set { this.SetValue(CloseHoverImageProperty, value); }
            get { return (ImageSource)this.GetValue(CloseHoverImageProperty); }
        }

        public static readonly DependencyProperty ClosePressedImageProperty =
            DependencyProperty.Register("ClosePressedImage", typeof(ImageSource), typeof(DorderixMessageBox));

        public ImageSource ClosePressedImage
        {
            set { this.SetValue(ClosePressedImageProperty, value); }
            get { return (ImageSource)this.GetValue(ClosePressedImageProperty); }
        }
        #endregion

        #region 私有函数

        /// <summary>
        /// Appends one Setter for property to style. WPF does not convert a Setter value, so it
        /// must already have the property's type; this is why callers pass 90.0 rather than 90 for
        /// Width.
        /// </summary>
        private void ChangeAuxButton(Style style, DependencyProperty property, object value)
        {
            Setter set = new Setter();
            if (set != null)
            {
                set.Property = property;
                set.Value = value;
                style.Setters.Add(set);
            }
        }
        #endregion

        #region ISkinable 成员

        /// <summary>
        /// Applies a skin in three parts: the title brush from the skin color, the three
        /// close-button images, and a newly built Button style stored under the AuxButtonStyle key.
        /// The image list needs at least three entries and the brush list at least five, or the
        /// indexing throws. Returns 0 on every call.
        /// </summary>
        public int SetSkinType(SkinType skinType)
        {
            TitleBrush = new SolidColorBrush(SkinUtility.GetSkinColor(skinType));

            List<ImageSource> imageSourceList = SkinUtility.GetCloseImageList(skinType);
            CloseNormalImage = imageSourceList[0];
            CloseHoverImage = imageSourceList[1];
            ClosePressedImage = imageSourceList[2];

            // A new Style is built on every call, because a style becomes sealed once it is
            // applied and then rejects added setters.
            Style style = new Style();
            if (style != null)
            {
                style.TargetType = typeof(Button);

                List<Brush> brushList = SkinUtility.GetAuxButtonBrushList(skinType);
                ChangeAuxButton(style, Button.NormalPictureProperty, brushList[0]);
                ChangeAuxButton(style, Button.FocusedPictureProperty, brushList[1]);
                ChangeAuxButton(style, Button.HighLightPictureProperty, brushList[2]);
                ChangeAuxButton(style, Button.PressedPictureProperty, brushList[3]);
                ChangeAuxButton(style, Button.DisabledPictureProperty, brushList[4]);

                // Width, height and font size are written as double literals because these
                // properties are of type double.
                ChangeAuxButton(style, FrameworkElement.WidthProperty, 90.0);
                ChangeAuxButton(style, FrameworkElement.HeightProperty, 30.0);
                ChangeAuxButton(style, Control.ForegroundProperty, new SolidColorBrush(Colors.Black));

                ChangeAuxButton(style, Button.NormalTextColorProperty, new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x66, 0x66, 0x66)));

                Brush highLightBursh = null;
                Brush pressBrush = null;
                // GetCancelTextBrush fills both brushes through ref parameters, so they start as
                // null and take their skin colors only after this call.
                SkinUtility.GetCancelTextBrush(skinType, ref highLightBursh, ref pressBrush);
                ChangeAuxButton(style, Button.HighLightTextColorProperty, highLightBursh);
                ChangeAuxButton(style, Button.PressedTextColorProperty, pressBrush);
                ChangeAuxButton(style, Button.DisabledTextColorProperty, new SolidColorBrush(System.Windows.Media.Color.FromRgb(0xEA, 0xEA, 0xEA)));
                ChangeAuxButton(style, Control.FontSizeProperty, 14.0);
                ChangeAuxButton(style, FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
                // Buttons using this style are collapsed by default. A local Visibility value,
                // such as the ones the constructor sets, takes precedence over a style setter, so
                // only those buttons show.
                ChangeAuxButton(style, UIElement.VisibilityProperty, Visibility.Collapsed);
            }
            // Replacing the resource under the same key updates elements that refer to it as a
            // DynamicResource; a StaticResource reference would keep the old style.
            Resources["AuxButtonStyle"] = style;
            return 0;
        }

        public IntPtr OwnerHwnd
        {
            set { _ownerHwnd = value; }
            get { return _ownerHwnd; }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A zero handle means the dialog was opened without a native parent, so there is
            // nothing to toggle.
            if (_ownerHwnd != IntPtr.Zero)
            {
                Utility.EnableWindow(_ownerHwnd, 0);
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Passes 1 on close to pair with the 0 passed on load, so the parent does not stay in
            // the state set when the dialog loaded.
            if (_ownerHwnd != IntPtr.Zero)
            {
                Utility.EnableWindow(_ownerHwnd, 1);
            }
        }
        
        #endregion
    }
}
