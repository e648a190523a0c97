/*
 * Extends the WPF progress bar with two brush properties and two picture properties. They are
 * registered in the static constructor through shared helpers and exposed as plain
 * GetValue/SetValue wrappers. The instance constructor loads the control's XAML through
 * InitializeComponent, so drawing is left to that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace WPFComponent
{
    /// <summary>
    /// ProgressBar.xaml 的交互逻辑
    /// </summary>
    public partial class ProgressBar : System.Windows.Controls.ProgressBar
    {
        /// <summary>
        /// Relative picture paths used as the default picture names for the two image properties.
        /// They are only ever passed to the helper in the static constructor.
        /// </summary>
        private const string BACKGROUND_PIC = @"进度条控件/背景2.png";
        private const string PROGRESS_PIC = @"进度条控件/进度2.png";

        /// <summary>
        /// Null until the static constructor fills them by ref. They are static readonly, so no
        /// other code can reassign them.
        /// </summary>
        public static readonly DependencyProperty BackgroundColorProperty = null;
        public static readonly DependencyProperty ProgressColorProperty = null;
        public static readonly DependencyProperty BackgroundPictureProperty = null;
        public static readonly DependencyProperty ProgressPictureProperty = null;

        [Category("DorderixProgressBar")]
        public System.Windows.Media.SolidColorBrush BackgroundColor
        {
            get
            {
                return (System.Windows.Media.SolidColorBrush)GetValue(BackgroundColorProperty);
            }
            set
            {
                SetValue(BackgroundColorProperty, value);
            }
        }

        [Category("DorderixProgressBar")]
        public System.Windows.Media.SolidColorBrush ProgressColor
        {
            get
            {
                return (System.Windows.Media.SolidColorBrush)GetValue(ProgressColorProperty);
            }
            set
            {
                SetValue(ProgressColorProperty, value);
            }
        }

        [Category("DorderixProgressBar")]
        public System.Windows.Media.ImageSource BackgroundPicture
        {
            get
            {
                return (System.Windows.Media.ImageSource)GetValue(BackgroundPictureProperty);
            }
            set
            {
                SetValue(BackgroundPictureProperty, value);
            }
        }

        [Category("DorderixProgressBar")]
        public System.Windows.Media.ImageSource ProgressPicture
        {
            get
            {
                return (System.Windows.Media.ImageSource)GetValue(ProgressPictureProperty);
            }
            set
            {
                SetValue(ProgressPictureProperty, value);
            }
        }

        /// <summary>
        /// Calls InitializeComponent after the base constructor, so the XAML-defined content is
        /// applied to an already constructed control.
        /// </summary>
        public ProgressBar()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs before first use of the type, so the keys exist before InitializeComponent or any
        /// wrapper touches them. Default colors are Pink for the background and DarkRed for
        /// progress.
        /// </summary>
        static ProgressBar()
        {
            InitColorProperty(ref BackgroundColorProperty, "BackgroundColor", Colors.Pink);
            InitColorProperty(ref ProgressColorProperty, "ProgressColor", Colors.DarkRed);

            InitImageSourceProperty(ref BackgroundPictureProperty, "BackgroundPicture", BACKGROUND_PIC);
            InitImageSourceProperty(ref ProgressPictureProperty, "ProgressPicture", PROGRESS_PIC);
        }

        private static void InitColorProperty(ref DependencyProperty property, string propertyName, Color initColor)
        {
            WPFComponent.Common.Utility.InitColorBrushProperty(ref property, propertyName, typeof(ProgressBar), initColor);
        }        

        /// <summary>
        /// Uses the helper overload that also takes a picture name, unlike MenuItem's, and fixes
        /// the owner type to ProgressBar.
        /// </summary>
        private static void InitImageSourceProperty(ref DependencyProperty property, string propertyName, string picName)
        {
            WPFComponent.Common.Utility.InitImageSourceProperty(ref property, propertyName, picName, typeof(ProgressBar));
        }
    }
}
