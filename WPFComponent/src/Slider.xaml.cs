/*
 * Extends the WPF slider with six picture properties: four for the thumb's normal, hover, pressed
 * and disabled looks, and two for the track's normal and disabled looks. The static constructor
 * registers each through the shared Utility helper with a default picture file name. The wrappers
 * only forward to GetValue and SetValue, and the instance constructor then loads the slider's
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.ComponentModel;

using System.Windows.Interop;
using WPFComponent.Common;

namespace WPFComponent
{
    /// <summary>
    /// Slider.xaml 的交互逻辑
    /// </summary>
    public partial class Slider : System.Windows.Controls.Slider
    {
        /// <summary>
        /// Declared null and assigned by ref only in the static constructor, the one place a static
        /// readonly field may be passed by ref.
        /// </summary>
        public static readonly DependencyProperty ThumbNormalPicProperty = null;
        public static readonly DependencyProperty ThumbHoverPicProperty = null;
        public static readonly DependencyProperty ThumbPressedPicProperty = null;
        public static readonly DependencyProperty ThumbDisabledPicProperty = null;

        public static readonly DependencyProperty TrackNormalPicProperty = null;
        public static readonly DependencyProperty TrackDisabledPicProperty = null;

        [Category("Thumb")]
        public ImageSource ThumbNormalPic
        {
            get
            {
                return (ImageSource)GetValue(ThumbNormalPicProperty);
            }
            set
            {
                SetValue(ThumbNormalPicProperty, value);
            }
        }

        [Category("Thumb")]
        public ImageSource ThumbHoverPic
        {
            get
            {
                return (ImageSource)GetValue(ThumbHoverPicProperty);
            }
            set
            {
                SetValue(ThumbHoverPicProperty, value);
            }
        }

        [Category("Thumb")]
        public ImageSource ThumbPressedPic
        {
            get
            {
                return (ImageSource)GetValue(ThumbPressedPicProperty);
            }
            set
            {
                SetValue(ThumbPressedPicProperty, value);
            }
        }

        [Category("Thumb")]
        public ImageSource ThumbDisabledPic
        {
            get
            {
                return (ImageSource)GetValue(ThumbDisabledPicProperty);
            }
            set
            {
                SetValue(ThumbDisabledPicProperty, value);
            }
        }

        [Category("Track")]
        public ImageSource TrackNormalPic
        {
            get
            {
                return (ImageSource)GetValue(TrackNormalPicProperty);
            }
            set
            {
                SetValue(TrackNormalPicProperty, value);
            }
        }

        [Category("Track")]
        public ImageSource TrackDisabledPic
        {
            get
            {
                return (ImageSource)GetValue(TrackDisabledPicProperty);
            }
            set
            {
                SetValue(TrackDisabledPicProperty, value);
            }
        }

        /// <summary>
        /// Thumb normal, pressed and disabled all default to the same img_thumb_01.png file, and
        /// only hover uses img_thumb_02.png. Pressing or disabling therefore shows no different
        /// thumb picture unless one is set. Both track states likewise share bg_slider_01.png.
        /// </summary>
        static Slider()
        {
            // The arguments are the field, the property name, the default picture file name and
            // the owner type. The name string must match the wrapper property for XAML and
            // bindings to find it.
            Utility.InitImageSourceProperty(ref ThumbNormalPicProperty, "ThumbNormalPic", "img_thumb_01.png", typeof(Slider));
            Utility.InitImageSourceProperty(ref ThumbHoverPicProperty, "ThumbHoverPic", "img_thumb_02.png", typeof(Slider));
            Utility.InitImageSourceProperty(ref ThumbPressedPicProperty, "ThumbPressedPic", "img_thumb_01.png", typeof(Slider));
            Utility.InitImageSourceProperty(ref ThumbDisabledPicProperty, "ThumbDisabledPic", "img_thumb_01.png", typeof(Slider));

            Utility.InitImageSourceProperty(ref TrackNormalPicProperty, "TrackNormalPic", "bg_slider_01.png", typeof(Slider));
            Utility.InitImageSourceProperty(ref TrackDisabledPicProperty, "TrackDisabledPic", "bg_slider_01.png", typeof(Slider));
        }

        /// <summary>
        /// InitializeComponent loads the XAML after base construction. The static constructor has
        /// already run by then, so the picture keys are set.
        /// </summary>
        public Slider()
            : base()
        {
            InitializeComponent();
        }
    }
}
