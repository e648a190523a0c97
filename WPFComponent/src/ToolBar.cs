/*
 * A toolbar that stores appearance settings and forwards clicks. Five Brush properties hold button
 * pictures for the normal, highlighted, pressed, focused and disabled states. Four SolidColorBrush
 * properties hold text colors for every state except focused. Button_Click turns a click coming
 * from a Button into ButtonClick, which carries that button's ID and Name.
 */
using System.Windows;
using System.Windows.Media;
using WPFComponent.Common;

namespace WPFComponent
{
    /// <summary>
    /// 工具条。其中的 ToolBarButton 绑定这里的按钮图片和文字颜色，点击经 Button_Click 转为 ButtonClick 事件
    /// </summary>
    public class ToolBar : System.Windows.Controls.ToolBar
    {
        /// <summary>
        /// No metadata is given, so all five pictures are null until they are set.
        /// </summary>
        public static readonly DependencyProperty NormalButtonPictureProperty = DependencyProperty.Register("NormalButtonPicture", typeof(Brush), typeof(ToolBar));
        public static readonly DependencyProperty HighLightButtonPictureProperty = DependencyProperty.Register("HighLightButtonPicture", typeof(Brush), typeof(ToolBar));
        public static readonly DependencyProperty PressedButtonPictureProperty = DependencyProperty.Register("PressedButtonPicture", typeof(Brush), typeof(ToolBar));
        public static readonly DependencyProperty FocusedButtonPictureProperty = DependencyProperty.Register("FocusedButtonPicture", typeof(Brush), typeof(ToolBar));
        public static readonly DependencyProperty DisabledButtonPictureProperty = DependencyProperty.Register("DisabledButtonPicture", typeof(Brush), typeof(ToolBar));

        /// <summary>
        /// Each white default is a single brush instance, created at registration and shared by
        /// every ToolBar that does not set its own.
        /// </summary>
        public static readonly DependencyProperty NormalTextColorProperty = DependencyProperty.Register("NormalTextColor", typeof(SolidColorBrush), typeof(ToolBar), new PropertyMetadata(new SolidColorBrush(Colors.White)));
        public static readonly DependencyProperty HighLightTextColorProperty = DependencyProperty.Register("HighLightTextColor", typeof(SolidColorBrush), typeof(ToolBar), new PropertyMetadata(new SolidColorBrush(Colors.White)));
        public static readonly DependencyProperty PressedTextColorProperty = DependencyProperty.Register("PressedTextColor", typeof(SolidColorBrush), typeof(ToolBar), new PropertyMetadata(new SolidColorBrush(Colors.White)));
        public static readonly DependencyProperty DisabledTextColorProperty = DependencyProperty.Register("DisabledTextColor", typeof(SolidColorBrush), typeof(ToolBar), new PropertyMetadata(new SolidColorBrush(Colors.White)));

        public Brush NormalButtonPicture
        {
            get { return (Brush)GetValue(NormalButtonPictureProperty); }
            set { SetValue(NormalButtonPictureProperty, value); }
        }

        public Brush HighLightButtonPicture
        {
            get { return (Brush)GetValue(HighLightButtonPictureProperty); }
            set { SetValue(HighLightButtonPictureProperty, value); }
        }

        public Brush PressedButtonPicture
        {
            get { return (Brush)GetValue(PressedButtonPictureProperty); }
            set { SetValue(PressedButtonPictureProperty, value); }
        }

        public Brush FocusedButtonPicture
        {
            get { return (Brush)GetValue(FocusedButtonPictureProperty); }
            set { SetValue(FocusedButtonPictureProperty, value); }
        }

        public Brush DisabledButtonPicture
        {
            get { return (Brush)GetValue(DisabledButtonPictureProperty); }
            set { SetValue(DisabledButtonPictureProperty, value); }
        }

        public SolidColorBrush NormalTextColor
        {
            get { return (SolidColorBrush)GetValue(NormalTextColorProperty); }
            set { SetValue(NormalTextColorProperty, value); }
        }

        public SolidColorBrush HighLightTextColor
        {
            get { return (SolidColorBrush)GetValue(HighLightTextColorProperty); }
            set { SetValue(HighLightTextColorProperty, value); }
        }

        public SolidColorBrush PressedTextColor
        {
            get { return (SolidColorBrush)GetValue(PressedTextColorProperty); }
            set { SetValue(PressedTextColorProperty, value); }
        }

        public SolidColorBrush DisabledTextColor
        {
            get { return (SolidColorBrush)GetValue(DisabledTextColorProperty); }
            set { SetValue(DisabledTextColorProperty, value); }
        }

        /// <summary>
        /// 按钮点击，参数为按钮的 ID 和名称
        /// </summary>
        public event ButtonClickHandler ButtonClick;

        /// <summary>
        /// Public, so it can be attached as a Click handler from outside this class. A click whose
        /// sender is not a Button, or that arrives with no ButtonClick subscriber, is dropped.
        /// </summary>
        public void Button_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null && ButtonClick != null)
            {
                // The toolbar, not the button, is passed as the sender, so handlers can tell
                // buttons apart only by ID and Name.
                ButtonClick(this, button.ID, button.Name);
            }
        }
    }
}
