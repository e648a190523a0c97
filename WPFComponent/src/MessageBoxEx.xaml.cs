/*
 * Shows a skinned message box whose message text and one of four icon paths are chosen at
 * construction, with dragging and a close handler. Both constructors set only the title brush,
 * from the default red skin; the close images and the auxiliary button style appear only after
 * SetSkinType is called. SetSkinType builds a new Button style from SkinUtility's auxiliary
 * brushes plus fixed sizes and colors, and publishes it under the AuxButtonStyle resource key.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

using WPFComponent.Model;
using WPFComponent.Common;

namespace WPFComponent
{
    /// <summary>
    /// MessageBoxEx.xaml 的交互逻辑
    /// </summary>
    public partial class MessageBoxEx : Window,ISkinable
    {
        /// <summary>
        /// Relative paths to the icon images; IconUrl starts at INFORMATION, which is also the
        /// fallback for any MessageBoxImage not matched in the constructor.
        /// </summary>
        private const string INFORMATION = "Resources/TimeBar控件/TipIcon_Infomation.png";
        private const string WARNING = "Resources/TimeBar控件/TipIcon_Warning.png";
        private const string ERROR = "Resources/TimeBar控件/TipIcon_Error.png";
        private const string QUESTION = "Resources/TimeBar控件/TipIcon_Qustion.png";

        /// <summary>
        /// These properties raise no change notification, which is why the constructor assigns them
        /// before InitializeComponent.
        /// </summary>
        private string _promptInfo = string.Empty;
        public string PromptInfo
        {
            set { _promptInfo = value; }
            get { return _promptInfo; }
        }

        private string _iconUrl = INFORMATION;
        public string IconUrl
        {
            set { _iconUrl = value; }
            get { return _iconUrl; }
        }
        
        /// <summary>
        /// Nothing in this class changes it; only the constructors read it, so every new message
        /// box starts with the red title color until SetSkinType is called.
        /// </summary>
        private SkinType _skinType = SkinType.Red;

        public MessageBoxEx()
        {
            InitializeComponent();
            GlobalInfo.SetCurrentLanguage(Resources);

            // Only the title brush is set here; the Close images stay null until SetSkinType runs.
            TitleBrush = new SolidColorBrush(SkinUtility.GetSkinColor(_skinType));
        }

        public MessageBoxEx(string message, MessageBoxImage imageType)
        {
            // PromptInfo and IconUrl are assigned before InitializeComponent, so they already hold
            // their final values while the XAML content is created.
            PromptInfo = message;
            // MessageBoxImage gives several names the same value (Hand and Stop equal Error,
            // Exclamation equals Warning, Asterisk equals Information), so those names reach the
            // matching case; None and any other value fall to the default.
            switch (imageType)
            {
                case MessageBoxImage.Question:
                    IconUrl = QUESTION;
                    break;
                case MessageBoxImage.Warning:
                    IconUrl = WARNING;
                    break;
                case MessageBoxImage.Information:
                    IconUrl = INFORMATION;
                    break;
                case MessageBoxImage.Error:
                    IconUrl = ERROR;
                    break;
                default:
                    IconUrl = INFORMATION;
                    break;
            }

            InitializeComponent();
            GlobalInfo.SetCurrentLanguage(Resources);

            TitleBrush = new SolidColorBrush(SkinUtility.GetSkinColor(_skinType));
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // No DialogResult is set, so a ShowDialog caller gets false.
            this.Close();
        }

        #region ISkinable 成员
        public static readonly DependencyProperty TitleBrushProperty = DependencyProperty.Register(
            "TitleBrush", typeof(Brush), typeof(MessageBoxEx),
            new PropertyMetadata());
        public Brush TitleBrush 
        {
            get { return (Brush)GetValue(TitleBrushProperty); }
            set { SetValue(TitleBrushProperty, value); }
        }

        public static readonly DependencyProperty CloseNormalImageProperty = DependencyProperty.Register(
            "CloseNormalImage", typeof(ImageSource), typeof(MessageBoxEx),
            new PropertyMetadata());
        public ImageSource CloseNormalImage
        {
            get { return (ImageSource)GetValue(CloseNormalImageProperty); }
            set { SetValue(CloseNormalImageProperty, value); }
        }

        public static readonly DependencyProperty CloseHoverImageProperty = DependencyProperty.Register(
            "CloseHoverImage", typeof(ImageSource), typeof(MessageBoxEx),
            new PropertyMetadata());
        public ImageSource CloseHoverImage
        {
            get { return (ImageSource)GetValue(CloseHoverImageProperty); }
            set { SetValue(CloseHoverImageProperty, value); }
        }

        public static readonly DependencyProperty ClosePressedImageProperty = DependencyProperty.Register(
            "ClosePressedImage", typeof(ImageSource), typeof(MessageBoxEx),
            new PropertyMetadata());
        public ImageSource ClosePressedImage
        {
            get { return (ImageSource)GetValue(ClosePressedImageProperty); }
            set { SetValue(ClosePressedImageProperty, value); }
        }

        /// <summary>
        /// Adds one Setter to the style; this works only before the style is first used, because
        /// WPF seals a Style once it is applied and then rejects new setters.
        /// </summary>
        private void ChangeAuxButton(Style style, DependencyProperty property, object value)
        {
            var setter = new Setter();
            if (setter != null)
            {
                setter.Property = property;
                setter.Value = value;
                style.Setters.Add(setter);
            }
        }
        
        public int SetSkinType(SkinType skinType)
        {
            TitleBrush = new SolidColorBrush(SkinUtility.GetSkinColor(skinType));

            var closeImageList = SkinUtility.GetCloseImageList(skinType);
            CloseNormalImage = closeImageList[0];
            CloseHoverImage = closeImageList[1];
            ClosePressedImage = closeImageList[2];

            // A new Style is built on every call instead of editing the previous one, since a
            // Style that has been applied is sealed.
            Style buttonStyle = new Style();
            if (buttonStyle != null)
            {
                buttonStyle.TargetType = typeof(Button);
                // Indexes 0 to 4 follow GetButtonBrushList's order: normal, focused, hover,
                // pressed, disabled.
                var cancelBrushList = SkinUtility.GetAuxButtonBrushList(skinType);
                ChangeAuxButton(buttonStyle,Button.NormalPictureProperty,cancelBrushList[0]);
                ChangeAuxButton(buttonStyle, Button.FocusedPictureProperty, cancelBrushList[1]);
                ChangeAuxButton(buttonStyle, Button.HighLightPictureProperty, cancelBrushList[2]);
                ChangeAuxButton(buttonStyle, Button.PressedPictureProperty, cancelBrushList[3]);
                ChangeAuxButton(buttonStyle, Button.DisabledPictureProperty, cancelBrushList[4]);

                // The sizes are passed as doubles because a Setter's value must match the
                // property's type; an int such as 90 would not be accepted for Width.
                ChangeAuxButton(buttonStyle, Button.WidthProperty, 90.0);
                ChangeAuxButton(buttonStyle, Button.HeightProperty, 30.0);
                ChangeAuxButton(buttonStyle, Button.ForegroundProperty, new SolidColorBrush(Colors.Black));
                ChangeAuxButton(buttonStyle, Button.NormalTextColorProperty, new SolidColorBrush(Color.FromRgb(102, 102, 102)));

                Brush hoverBrush = null;
                Brush pressedBrush = null;
                // Only the hover and pressed text colors depend on the skin, for example 8,145,143
                // and 0,129,127 for Green; the normal and disabled text colors above and below are
                // the same for every skin.
                SkinUtility.GetCancelTextBrush(skinType, ref hoverBrush, ref pressedBrush);
                ChangeAuxButton(buttonStyle, Button.HighLightTextColorProperty, hoverBrush);
                ChangeAuxButton(buttonStyle, Button.PressedTextColorProperty, pressedBrush);
                ChangeAuxButton(buttonStyle, Button.DisabledTextColorProperty, new SolidColorBrush(Color.FromRgb(234, 234, 234)));
                ChangeAuxButton(buttonStyle, Button.FontSizeProperty, 14.0);
                ChangeAuxButton(buttonStyle, Button.VerticalAlignmentProperty, System.Windows.VerticalAlignment.Center);
                ChangeAuxButton(buttonStyle, Button.HorizontalAlignmentProperty, System.Windows.HorizontalAlignment.Right);
            }

            // Buttons get the style only through this key; a dynamic reference to AuxButtonStyle
            // picks up the replacement, while a static reference keeps the style it found first.
            // Always returns 0.
            Resources["AuxButtonStyle"] = buttonStyle;
            return 0;
        }
        #endregion
    }
}
