/*
 * Extends the WPF scroll bar with an overall corner radius and thumb appearance properties: a
 * thumb corner radius plus border and fill brushes for normal, hot and pressed states. Each key is
 * registered directly in a static field initializer with its default value. The CLR properties
 * only forward to GetValue and SetValue, and the instance constructor loads the control's XAML
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace WPFComponent
{
    /// <summary>
    /// ScrollBar.xaml 的交互逻辑
    /// </summary>
    public partial class ScrollBar : System.Windows.Controls.Primitives.ScrollBar
    {
        /// <summary>
        /// new CornerRadius(4) rounds all four corners by 4 units. The default lives in the
        /// metadata and applies to every scroll bar that does not set its own value.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(ScrollBar), new PropertyMetadata(new CornerRadius(4)));

        /// <summary>
        /// Field initializers run in textual order. Each registration must use a name unique for
        /// this owner, or Register throws during type initialization.
        /// </summary>
        public static readonly DependencyProperty ThumbCornerRadiusProperty = DependencyProperty.Register("ThumbCornerRadius", typeof(CornerRadius), typeof(ScrollBar), new PropertyMetadata(new CornerRadius(4)));

        /// <summary>
        /// Default brushes are created once at type initialization and shared by all instances that
        /// keep the default, so changing a default brush in place would affect every such scroll
        /// bar.
        /// </summary>
        public static readonly DependencyProperty ThumbBorderNormalColorProperty = DependencyProperty.Register("ThumbBorderNormalColor", typeof(Brush), typeof(ScrollBar), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(181, 181, 181))));

        /// <summary>
        /// Border defaults: normal and hot both use gray 181,181,181, while pressed darkens to
        /// 165,165,165, so hovering alone does not change the thumb border.
        /// </summary>
        public static readonly DependencyProperty ThumbBorderHotColorProperty = DependencyProperty.Register("ThumbBorderHotColor", typeof(Brush), typeof(ScrollBar), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(181, 181, 181))));

        public static readonly DependencyProperty ThumbBorderPressedColorProperty = DependencyProperty.Register("ThumbBorderPressedColor", typeof(Brush), typeof(ScrollBar), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(165, 165, 165))));

        /// <summary>
        /// Fill defaults: normal is 240,240,240, hot is pure white 255,255,255, and pressed goes
        /// back to 240. The properties are typed as Brush, so any kind of brush can replace them.
        /// </summary>
        public static readonly DependencyProperty ThumbNormalColorProperty = DependencyProperty.Register("ThumbNormalColor", typeof(Brush), typeof(ScrollBar), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(240, 240, 240))));

        public static readonly DependencyProperty ThumbHotColorProperty = DependencyProperty.Register("ThumbHotColor", typeof(Brush), typeof(ScrollBar), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        public static readonly DependencyProperty ThumbPressedColorProperty = DependencyProperty.Register("ThumbPressedColor", typeof(Brush), typeof(ScrollBar), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(240, 240, 240))));

        /// <summary>
        /// Unlike the thumb properties, this radius is grouped under Background in a designer's
        /// property grid.
        /// </summary>
        [Category("Background")]
        public CornerRadius CornerRadius
        {
            set
            {
                SetValue(CornerRadiusProperty, value);
            }
            get
            {
                return (CornerRadius)GetValue(CornerRadiusProperty);
            }
        }

        [Category("Thumb")]
        public CornerRadius ThumbCornerRadius
        {
            set
            {
                SetValue(ThumbCornerRadiusProperty, value);
            }
            get
            {
                return (CornerRadius)GetValue(ThumbCornerRadiusProperty);
            }
        }

        [Category("Thumb")]
        public Brush ThumbBorderNormalColor
        {
            set
            {
                SetValue(ThumbBorderNormalColorProperty, value);
            }
            get
            {
                return (Brush)GetValue(ThumbBorderNormalColorProperty);
            }
        }

        [Category("Thumb")]
        public Brush ThumbBorderHotColor
        {
            set
            {
                SetValue(ThumbBorderHotColorProperty, value);
            }
            get
            {
                return (Brush)GetValue(ThumbBorderHotColorProperty);
            }
        }

        [Category("Thumb")]
        public Brush ThumbBorderPressedColor
        {
            set
            {
                SetValue(ThumbBorderPressedColorProperty, value);
            }
            get
            {
                return (Brush)GetValue(ThumbBorderPressedColorProperty);
            }
        }

        [Category("Thumb")]
        public Brush ThumbNormalColor
        {
            set
            {
                SetValue(ThumbNormalColorProperty, value);
            }
            get
            {
                return (Brush)GetValue(ThumbNormalColorProperty);
            }
        }

        [Category("Thumb")]
        public Brush ThumbHotColor
        {
            set
            {
                SetValue(ThumbHotColorProperty, value);
            }
            get
            {
                return (Brush)GetValue(ThumbHotColorProperty);
            }
        }

        [Category("Thumb")]
        public Brush ThumbPressedColor
        {
            set
            {
                SetValue(ThumbPressedColorProperty, value);
            }
            get
            {
                return (Brush)GetValue(ThumbPressedColorProperty);
            }
        }

        /// <summary>
        /// InitializeComponent applies the XAML after the base constructor. The keys above already
        /// exist because static initialization finishes first.
        /// </summary>
        public ScrollBar()
            : base()
        {
            InitializeComponent();
        }
    }
}
