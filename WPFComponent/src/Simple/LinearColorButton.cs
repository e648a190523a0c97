/*
 * A button whose background is a vertical two-stop linear gradient built from BackColor, and whose
 * text brush is a solid brush of ForeColor. The constructor applies both defaults, and the two
 * change callbacks rebuild the matching brush whenever a color is set later. Text is a string view
 * of Content, and ID is a plain stored integer.
 */
using System.Windows;
using System.Windows.Media;
using WPFComponent.Common;

namespace WPFComponent.Simple
{
    /// <summary>
    /// 渐变色按钮：背景为 BackColor 的线性渐变，文字颜色为 ForeColor
    /// </summary>
    public class LinearColorButton : System.Windows.Controls.Button, IID
    {
        public static readonly DependencyProperty BackColorProperty = DependencyProperty.Register("BackColor",
            typeof(Color), typeof(LinearColorButton), new PropertyMetadata(Colors.Gray, OnBackColorChanged));
        public static readonly DependencyProperty ForeColorProperty = DependencyProperty.Register("ForeColor",
            typeof(Color), typeof(LinearColorButton), new PropertyMetadata(Colors.Black, OnForeColorChanged));

        private int _id = 0;

        /// <summary>
        /// Change callbacks run only when a value differs from the default, so the constructor must
        /// build the default brushes itself. Without this, a button left at Gray and Black would
        /// keep the base Button's brushes.
        /// </summary>
        public LinearColorButton()
        {
            Background = CreateBackground(BackColor);
            Foreground = new SolidColorBrush(ForeColor);
        }

        public Color BackColor
        {
            get { return (Color)GetValue(BackColorProperty); }
            set { SetValue(BackColorProperty, value); }
        }

        public Color ForeColor
        {
            get { return (Color)GetValue(ForeColorProperty); }
            set { SetValue(ForeColorProperty, value); }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// The getter returns null whenever Content is not a string, for example after Content has
        /// been set to an element.
        /// </summary>
        public string Text
        {
            get { return Content as string; }
            set { Content = value; }
        }

        /// <summary>
        /// An angle of 90 runs the gradient from the top, using the Utility.BrightColor result with
        /// 32, down to the plain color at the bottom.
        /// </summary>
        private static Brush CreateBackground(Color color)
        {
            return new LinearGradientBrush(Utility.BrightColor(color, 32), color, 90);
        }

        private static void OnBackColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LinearColorButton)d).Background = CreateBackground((Color)e.NewValue);
        }

        private static void OnForeColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LinearColorButton)d).Foreground = new SolidColorBrush((Color)e.NewValue);
        }
    }
}
