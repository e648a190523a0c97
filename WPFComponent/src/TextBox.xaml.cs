/*
 * A text box with a clear button. The button's Click handler empties the text, and the two
 * ImageSource properties, both null by default, store the pictures for the normal and hover
 * states.
 */
using System.Windows;
using System.Windows.Media;

namespace WPFComponent
{
    /// <summary>
    /// 带清除按钮的输入框，按钮显示 NormalClearPic，鼠标悬停时显示 HotClearPic
    /// </summary>
    public partial class TextBox : System.Windows.Controls.TextBox
    {
        public static readonly DependencyProperty NormalClearPicProperty = DependencyProperty.Register("NormalClearPic",
            typeof(ImageSource), typeof(TextBox), new PropertyMetadata(null));
        public static readonly DependencyProperty HotClearPicProperty = DependencyProperty.Register("HotClearPic",
            typeof(ImageSource), typeof(TextBox), new PropertyMetadata(null));

        public TextBox()
        {
            InitializeComponent();
        }

        public ImageSource NormalClearPic
        {
            get { return (ImageSource)GetValue(NormalClearPicProperty); }
            set { SetValue(NormalClearPicProperty, value); }
        }

        public ImageSource HotClearPic
        {
            get { return (ImageSource)GetValue(HotClearPicProperty); }
            set { SetValue(HotClearPicProperty, value); }
        }

        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            // Clear empties Text, which raises TextChanged like any other edit.
            Clear();
        }
    }
}
