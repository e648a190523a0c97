/*
 * Defines a button whose look comes from image dependency properties. There is an icon and a
 * background image for each of the disabled, normal, hot and pressed states, plus a Thickness,
 * BgNineGrid, for the background. The static constructor registers all of them before any instance
 * exists, so the XAML loaded by InitializeComponent can already set them. The integer ID required
 * by IID is a plain field.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WPFComponent.Common;

namespace WPFComponent
{
    /// <summary>
    /// PicButton.xaml 的交互逻辑
    /// </summary>
    public partial class PicButton : System.Windows.Controls.Button, IID
    {
        /// <summary>
        /// A plain field rather than a dependency property, so ID cannot be bound or styled and its
        /// changes raise no notification.
        /// </summary>
        private int _id = 0;

        /// <summary>
        /// Assigned only in the static constructor, the one place a static readonly field may be
        /// passed by ref to InitProperty.
        /// </summary>
        public static readonly DependencyProperty DisabledIconProperty;
        public static readonly DependencyProperty NormalIconProperty;
        public static readonly DependencyProperty HotIconProperty;
        public static readonly DependencyProperty PressIconProperty;

        public static readonly DependencyProperty DisabledBgProperty;
        public static readonly DependencyProperty NormalBgProperty;
        public static readonly DependencyProperty HotBgProperty;
        public static readonly DependencyProperty PressBgProperty;
        public static readonly DependencyProperty BgNineGridProperty;

        /// <summary>
        /// Category groups these properties under Icon, and the background ones under Background,
        /// in a designer property grid. It has no effect at run time.
        /// </summary>
        [Category("Icon")]
        public System.Windows.Media.ImageSource DisabledIcon
        {
            get
            {
                return (System.Windows.Media.ImageSource)GetValue(DisabledIconProperty);
            }
            set
            {
                SetValue(DisabledIconProperty, value);
            }
        }

        [Category("Icon")]
        public System.Windows.Media.ImageSource NormalIcon
        {
            get
            {
                return (System.Windows.Media.ImageSource)GetValue(NormalIconProperty);
            }
            set
            {
                SetValue(NormalIconProperty, value);
            }
        }

        [Category("Icon")]
        public System.Windows.Media.ImageSource HotIcon
        {
            get
            {
                return (System.Windows.Media.ImageSource)GetValue(HotIconProperty);
            }
            set
            {
                SetValue(HotIconProperty, value);
            }
        }

        [Category("Icon")]
        public System.Windows.Media.ImageSource PressIcon
        {
            get
            {
                return (System.Windows.Media.ImageSource)GetValue(PressIconProperty);
            }
            set
            {
                SetValue(PressIconProperty, value);
            }
        }

        [Category("Background")]
        public System.Windows.Media.ImageSource DisabledBg
        {
            get
            {
                return (System.Windows.Media.ImageSource)GetValue(DisabledBgProperty);
            }
            set
            {
                SetValue(DisabledBgProperty, value);
            }
        }

        [Category("Background")]
        public System.Windows.Media.ImageSource NormalBg
        {
            get
            {
                return (System.Windows.Media.ImageSource)GetValue(NormalBgProperty);
            }
            set
            {
                SetValue(NormalBgProperty, value);
            }
        }

        [Category("Background")]
        public System.Windows.Media.ImageSource HotBg
        {
            get
            {
                return (System.Windows.Media.ImageSource)GetValue(HotBgProperty);
            }
            set
            {
                SetValue(HotBgProperty, value);
            }
        }

        [Category("Background")]
        public System.Windows.Media.ImageSource PressBg
        {
            get
            {
                return (System.Windows.Media.ImageSource)GetValue(PressBgProperty);
            }
            set
            {
                SetValue(PressBgProperty, value);
            }
        }

        [Category("Background")]
        public System.Windows.Thickness BgNineGrid
        {
            get
            {
                return (System.Windows.Thickness)GetValue(BgNineGridProperty);
            }
            set
            {
                SetValue(BgNineGridProperty, value);
            }
        }

        public PicButton()
        {
            InitializeComponent();
        }

        static PicButton()
        {
            // All eight image properties go through the same helper with the same picture name
            // argument and PicButton as owner type. Their registration differs only in the
            // property name.
            InitProperty(ref DisabledIconProperty, "DisabledIcon", string.Empty);
            InitProperty(ref NormalIconProperty, "NormalIcon", string.Empty);
            InitProperty(ref HotIconProperty, "HotIcon", string.Empty);
            InitProperty(ref PressIconProperty, "PressIcon", string.Empty);

            InitProperty(ref DisabledBgProperty, "DisabledBg", string.Empty);
            InitProperty(ref NormalBgProperty, "NormalBg", string.Empty);
            InitProperty(ref HotBgProperty, "HotBg", string.Empty);
            InitProperty(ref PressBgProperty, "PressBg", string.Empty);

            // AffectsRender makes a change to BgNineGrid invalidate the button's rendering. The
            // default is a zero Thickness on every side.
            System.Windows.FrameworkPropertyMetadata bgNineGridProperty = new FrameworkPropertyMetadata(new Thickness(0), FrameworkPropertyMetadataOptions.AffectsRender);
            BgNineGridProperty = DependencyProperty.Register("BgNineGrid", typeof(System.Windows.Thickness), typeof(PicButton), bgNineGridProperty);
        }

        /// <summary>
        /// Takes the field by ref so the helper can store the registered property in it. Because
        /// the fields are static readonly, such a call compiles only inside the static constructor.
        /// </summary>
        private static void InitProperty(ref DependencyProperty prop, string propName, string picName)
        {
            Utility.InitImageSourceProperty(ref prop, propName, picName, typeof(PicButton));
        }

        public int ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
    }
}
