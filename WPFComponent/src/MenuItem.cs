/*
 * Extends the WPF menu item with thirteen dependency properties: an icon picture, a background
 * brush and a text brush for each of four states (normal, highlight, pressed, disabled), plus a
 * Text string. The static constructor registers all of them through shared helpers before any
 * instance exists. Each CLR property only forwards to GetValue or SetValue on its registered key.
 * Every instance constructor then loads the assembly's generic.xaml, installs it as the item's own
 * resources and applies the style stored under a fixed key, so drawing is left to that style
 * rather than to code here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace WPFComponent
{
   public class MenuItem: System.Windows.Controls.MenuItem
    {
        #region Properties

        /// <summary>
        /// Normal Icon image.
        /// </summary>
        public static readonly DependencyProperty NormalIconPictureProperty = null;

        /// <summary>
        /// HighLight Icon image.
        /// </summary>
        public static readonly DependencyProperty HighLightIconPictureProperty = null;

        /// <summary>
        /// Pressed Icon image.
        /// </summary>
        public static readonly DependencyProperty PressedIconPictureProperty = null;

        /// <summary>
        /// Disable Icon image.
        /// </summary>
        public static readonly DependencyProperty DisabledIconPictureProperty = null;

        /// <summary>
        /// Normal background color.
        /// </summary>
        public static readonly DependencyProperty NormalBackColorProperty = null;

        /// <summary>
        /// HighLight background color.
        /// </summary>
        public static readonly DependencyProperty HighLightBackColorProperty = null;

        /// <summary>
        /// Pressed background color.
        /// </summary>
        public static readonly DependencyProperty PressedBackColorProperty = null;

        /// <summary>
        /// Disabled background color.
        /// </summary>
        public static readonly DependencyProperty DisabledBackColorProperty = null;

        /// <summary>
        /// Normal text color.
        /// </summary>
        public static readonly DependencyProperty NormalTextColorProperty = null;

        /// <summary>
        /// HighLight text color.
        /// </summary>
        public static readonly DependencyProperty HighLightTextColorProperty = null;

        /// <summary>
        /// Pressed text color.
        /// </summary>
        public static readonly DependencyProperty PressedTextColorProperty = null;

        /// <summary>
        /// Disabled text color.
        /// </summary>
        public static readonly DependencyProperty DisabledTextColorProperty = null;

        /// <summary>
        /// Text.
        /// </summary>
        public static readonly DependencyProperty TextProperty = null;

        /// <summary>
        /// The Category attribute groups this and the other state properties under one heading in a
        /// designer's property grid. The wrapper adds no logic, and XAML and bindings set the
        /// dependency property directly without going through it.
        /// </summary>
        [Category("DorderixMenuItem")]
        public ImageSource NormalIconPicture
        {
            set
            {
                SetValue(NormalIconPictureProperty, value);
            }
            get
            {
                return (ImageSource)GetValue(NormalIconPictureProperty);
            }
        }

        [Category("DorderixMenuItem")]
        public ImageSource HighLightIconPicture
        {
            set
            {
                SetValue(HighLightIconPictureProperty, value);
            }
            get
            {
                return (ImageSource)GetValue(HighLightIconPictureProperty);
            }
        }

        [Category("DorderixMenuItem")]
        public ImageSource PressedIconPicture
        {
            set
            {
                SetValue(PressedIconPictureProperty, value);
            }
            get
            {
                return (ImageSource)GetValue(PressedIconPictureProperty);
            }
        }

        [Category("DorderixMenuItem")]
        public ImageSource DisabledIconPicture
        {
            set
            {
                SetValue(DisabledIconPictureProperty, value);
            }
            get
            {
                return (ImageSource)GetValue(DisabledIconPictureProperty);
            }
        }

        /// <summary>
        /// Typed as SolidColorBrush rather than Brush, so gradient or image brushes cannot be
        /// assigned through this wrapper.
        /// </summary>
        [Category("DorderixMenuItem")]
        public SolidColorBrush NormalBackColor
        {
            set
            {
                SetValue(NormalBackColorProperty, value);
            }
            get
            {
                return (SolidColorBrush)GetValue(NormalBackColorProperty);
            }
        }

        [Category("DorderixMenuItem")]
        public SolidColorBrush HighLightBackColor
        {
            set
            {
                SetValue(HighLightBackColorProperty, value);
            }
            get
            {
                return (SolidColorBrush)GetValue(HighLightBackColorProperty);
            }
        }

        [Category("DorderixMenuItem")]
        public SolidColorBrush PressedBackColor
        {
            set
            {
                SetValue(PressedBackColorProperty, value);
            }
            get
            {
                return (SolidColorBrush)GetValue(PressedBackColorProperty);
            }
        }

        [Category("DorderixMenuItem")]
        public SolidColorBrush DisabledBackColor
        {
            set
            {
                SetValue(DisabledBackColorProperty, value);
            }
            get
            {
                return (SolidColorBrush)GetValue(DisabledBackColorProperty);
            }
        }

        [Category("DorderixMenuItem")]
        public SolidColorBrush NormalTextColor
        {
            set
            {
                SetValue(NormalTextColorProperty, value);
            }
            get
            {
                return (SolidColorBrush)GetValue(NormalTextColorProperty);
            }
        }

        [Category("DorderixMenuItem")]
        public SolidColorBrush HighLightTextColor
        {
            set
            {
                SetValue(HighLightTextColorProperty, value);
            }
            get
            {
                return (SolidColorBrush)GetValue(HighLightTextColorProperty);
            }
        }

        [Category("DorderixMenuItem")]
        public SolidColorBrush PressedTextColor
        {
            set
            {
                SetValue(PressedTextColorProperty, value);
            }
            get
            {
                return (SolidColorBrush)GetValue(PressedTextColorProperty);
            }
        }

        [Category("DorderixMenuItem")]
        public SolidColorBrush DisabledTextColor
        {
            set
            {
                SetValue(DisabledTextColorProperty, value);
            }
            get
            {
                return (SolidColorBrush)GetValue(DisabledTextColorProperty);
            }
        }

        /// <summary>
        /// Text is registered directly in the static constructor with string.Empty as its default,
        /// so reading it on a fresh item yields an empty string, not null.
        /// </summary>
        [Category("DorderixMenuItem")]
        public string Text
        {
            set
            {
                SetValue(TextProperty, value);
            }
            get
            {
                return (string)GetValue(TextProperty);
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Every instance runs Initialize, so each menu item loads its own copy of the theme
        /// dictionary rather than sharing one.
        /// </summary>
        public MenuItem()
        {
            Initialize();
        }
        #endregion

        #region InitColorBrush

        /// <summary>
        /// Takes the style straight from the freshly loaded dictionary object instead of looking it
        /// up through the element tree, so it works even before the item has a parent.
        /// </summary>
        private void Initialize()
        {
            var source = new ResourceDictionary();
            // Assigning Source loads the XAML at once from the component-relative path, so an
            // absent or invalid generic.xaml throws inside the constructor.
            source.Source = new Uri(@"/WPFComponent;Component/Themes/generic.xaml", UriKind.RelativeOrAbsolute);
            // Replaces any resources already on this element with the whole theme dictionary,
            // making its keyed entries reachable from this item and its children.
            Resources = source;
            // The indexer returns null for an absent key, and the as-cast yields null for an entry
            // that is not a Style. Either way Style becomes null and the default menu item style
            // applies.
            Style = source["DorderixBuildingMenuItemStyle"] as Style;
        }

        /// <summary>
        /// Runs once, before the first MenuItem is created or any static member is touched, and
        /// fills every null key field in turn. The four icon keys get no default picture name. Each
        /// color key receives a starting color, such as LightGray for the normal background or Red
        /// for highlighted text.
        /// </summary>
        static MenuItem()
        {
            InitImageSourceBrush(ref NormalIconPictureProperty, "NormalIconPicture");
            InitImageSourceBrush(ref HighLightIconPictureProperty, "HighLightIconPicture");
            InitImageSourceBrush(ref PressedIconPictureProperty, "PressedIconPicture");
            InitImageSourceBrush(ref DisabledIconPictureProperty, "DisabledIconPicture");

            InitColorBrush(ref NormalBackColorProperty, "NormalBackColor", Colors.LightGray);
            InitColorBrush(ref HighLightBackColorProperty, "HighLightBackColor", Colors.LightBlue);
            InitColorBrush(ref PressedBackColorProperty, "PressedBackColor", Colors.LightYellow);
            InitColorBrush(ref DisabledBackColorProperty, "DisabledBackColor", Colors.Gray);

            InitColorBrush(ref NormalTextColorProperty, "NormalTextColor", Colors.Black);
            InitColorBrush(ref HighLightTextColorProperty, "HighLightTextColor", Colors.Red);
            InitColorBrush(ref PressedTextColorProperty, "PressedTextColor", Colors.Blue);
            InitColorBrush(ref DisabledTextColorProperty, "DisabledTextColor", Colors.White);

            TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(MenuItem), new PropertyMetadata(string.Empty));
        }

        /// <summary>
        /// Thin wrapper that fixes the owner type to MenuItem and forwards the field by ref so the
        /// shared helper can store the registered property into it.
        /// </summary>
        private static void InitColorBrush(ref DependencyProperty property, string propName, Color initColor)
        {
            Common.Utility.InitColorBrushProperty(ref property, propName, typeof(MenuItem), initColor);
        }

        /// <summary>
        /// Calls the helper overload that takes no picture name, unlike ProgressBar and Slider,
        /// which pass a file name for each image property.
        /// </summary>
        private static void InitImageSourceBrush(ref DependencyProperty property, string propName)
        {
            Common.Utility.InitImageSourceProperty(ref property, propName, typeof(MenuItem));
        }
        #endregion
    }
}
