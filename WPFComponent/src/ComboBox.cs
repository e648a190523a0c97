/*
 * Extends the standard WPF combo box with dependency properties for its item brushes and item
 * height, four expand-button images, a hover border brush, a watermark text and brush, and a
 * separate open flag. All of these are registered with defaults in the static constructor.
 * Mouse-up clicks inside the popup are intercepted: the handler walks up the visual tree from the
 * clicked element to the enclosing ComboBoxItem, selects that item and clears IsDropDownOpenEx.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WPFComponent.Common;
using System.ComponentModel;

namespace WPFComponent
{
    public partial class ComboBox : System.Windows.Controls.ComboBox
    {
        /// <summary>
        /// Runs once after the field initializers and replaces each null property field with a
        /// registered property before any instance exists.
        /// </summary>
        static ComboBox()
        {
            ItemNormalColorProperty = DependencyProperty.Register("ItemNormalColor",
                typeof(Brush), typeof(ComboBox), new PropertyMetadata(Brushes.White));
            ItemHoverColorProperty = DependencyProperty.Register("ItemHoverColor",
                typeof(Brush), typeof(ComboBox), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(237, 237, 237))));
            ItemSelectedColorProperty = DependencyProperty.Register("ItemSelectedColor",
                typeof(Brush), typeof(ComboBox), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(222, 222, 222))));
            // The default has to be a double: PropertyMetadata checks the default against the
            // registered type, and a boxed int 25 would throw when the type initializer runs.
            ItemHeightProperty = DependencyProperty.Register("ItemHeight",
               typeof(double), typeof(ComboBox), new PropertyMetadata((double)25));
            // The expand images use the same helper as the check box images; the disabled image
            // defaults to the same file as the pressed one, dropdown_03.png.
            Utility.InitImageSourceProperty(ref ExpandNormalPicProperty, "ExpandNormalPic",
                 "dropdown_01.png", typeof(ComboBox));
            Utility.InitImageSourceProperty(ref ExpandHotPicProperty, "ExpandHotPic",
                "dropdown_02.png", typeof(ComboBox));
            Utility.InitImageSourceProperty(ref ExpandPressPicProperty, "ExpandPressPic",
                "dropdown_03.png", typeof(ComboBox));
            Utility.InitImageSourceProperty(ref ExpandDisablePicProperty, "ExpandDisablePic",
                "dropdown_03.png", typeof(ComboBox));
            BorderHotColorProperty = DependencyProperty.Register("BorderHotColor",
                typeof(Brush), typeof(ComboBox), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(51, 153, 255))));
            // IsDropDownOpenEx is a flag of its own, separate from the base IsDropDownOpen; the
            // popup handler below clears only this one.
            IsDropDownOpenExProperty = DependencyProperty.Register("IsDropDownOpenEx", typeof(bool), typeof(ComboBox),
                new PropertyMetadata(false));
            // A null default means there is no watermark text until one is set.
            WaterMarkProperty = DependencyProperty.Register("WaterMark", typeof(string), typeof(ComboBox),
                new PropertyMetadata(null));
            WaterMarkColorProperty = DependencyProperty.Register("WaterMarkColor",
                typeof(Brush), typeof(ComboBox), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(112, 112, 112))));
            
        }

        public ComboBox()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Returns the nearest element at or above source whose runtime type is exactly T, or null
        /// when the parent chain runs out or source is null. Because the type test is exact,
        /// subclasses of T are passed over. The return type is DependencyObject, so callers cast
        /// the result, for example with as.
        /// </summary>
        public DependencyObject VisualUpwardSearch<T>(DependencyObject source)
        {
            // The check starts with source itself, so a click directly on a ComboBoxItem returns
            // that item without climbing.
            while (source != null && source.GetType() != typeof(T))
                source = System.Windows.Media.VisualTreeHelper.GetParent(source);

            return source;
        }

        /// <summary>
        /// Handles the tunnelling mouse-up inside the popup before the items receive it. A click
        /// on, say, a text block inside an item climbs to that ComboBoxItem, which is then
        /// selected; clicks that land outside every item are left to normal routing.
        /// </summary>
        private void PART_Popup_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // OriginalSource is the innermost element that was hit; if it is not a
            // DependencyObject, the as cast yields null and the search returns null at once.
            System.Windows.Controls.ComboBoxItem item = VisualUpwardSearch<System.Windows.Controls.ComboBoxItem>(e.OriginalSource as DependencyObject) as System.Windows.Controls.ComboBoxItem;
            if (item != null)
            {
                // Setting IsSelected on the item container makes the combo box update its
                // selection to that item.
                item.IsSelected = true;
                IsDropDownOpenEx = false;
                // Marking the event handled stops further routing, so later handlers that don't
                // ask for handled events never see this click.
                e.Handled = true;
            }
        }

        #region  Item
        /// <summary>
        /// Each field starts null and is assigned in the static constructor; ItemNormalColor
        /// defaults to white.
        /// </summary>
        public static readonly DependencyProperty ItemNormalColorProperty = null;
        [Category("Item")]
        public Brush ItemNormalColor
        {
            get { return (Brush)GetValue(ItemNormalColorProperty); }
            set { SetValue(ItemNormalColorProperty, value); }
        }

        /// <summary>
        /// The default hover brush is a light grey, RGB 237,237,237, one shade lighter than the
        /// selected brush's 222,222,222.
        /// </summary>
        public static readonly DependencyProperty ItemHoverColorProperty = null;
        [Category("Item")]
        public Brush ItemHoverColor
        {
            get { return (Brush)GetValue(ItemHoverColorProperty); }
            set { SetValue(ItemHoverColorProperty, value); }
        }

        public static readonly DependencyProperty ItemSelectedColorProperty = null;
        [Category("Item")]
        public Brush ItemSelectedColor
        {
            get { return (Brush)GetValue(ItemSelectedColorProperty); }
            set { SetValue(ItemSelectedColorProperty, value); }
        }

        public static readonly DependencyProperty ItemHeightProperty = null;
        [Category("Item")]
        public double ItemHeight
        {
            // Unboxing to double is valid because the property is registered as double, so every
            // stored value is a double.
            get { return (double)(GetValue(ItemHeightProperty)); }
            set { SetValue(ItemHeightProperty, value); }
        }
        #endregion

        #region  Expand
        public static readonly DependencyProperty ExpandNormalPicProperty = null;
        public static readonly DependencyProperty ExpandHotPicProperty = null;
        public static readonly DependencyProperty ExpandPressPicProperty = null;
        public static readonly DependencyProperty ExpandDisablePicProperty = null;

        [Category("Expand")]
        public ImageSource ExpandNormalPic
        {
            get { return (ImageSource)GetValue(ExpandNormalPicProperty); }
            set { SetValue(ExpandNormalPicProperty, value); }
        }

        [Category("Expand")]
        public ImageSource ExpandHotPic
        {
            get { return (ImageSource)GetValue(ExpandHotPicProperty); }
            set { SetValue(ExpandHotPicProperty, value); }
        }

        [Category("Expand")]
        public ImageSource ExpandPressPic
        {
            get { return (ImageSource)GetValue(ExpandPressPicProperty); }
            set { SetValue(ExpandPressPicProperty, value); }
        }

        [Category("Expand")]
        public ImageSource ExpandDisablePic
        {
            get { return (ImageSource)GetValue(ExpandDisablePicProperty); }
            set { SetValue(ExpandDisablePicProperty, value); }
        }
        #endregion

        #region BorderColor
        /// <summary>
        /// The default is a blue, RGB 51,153,255.
        /// </summary>
        public static readonly DependencyProperty BorderHotColorProperty = null;
        [Category("BorderColor")]
        public Brush BorderHotColor
        {
            get { return (Brush)GetValue(BorderHotColorProperty); }
            set { SetValue(BorderHotColorProperty, value); }
        }
        #endregion

        #region IsDropDownOpenEx
        public static readonly DependencyProperty IsDropDownOpenExProperty = null;

        [Category("IsDropDownOpenEx")]
        public bool IsDropDownOpenEx
        {
            get { return (bool)GetValue(IsDropDownOpenExProperty); }
            set { SetValue(IsDropDownOpenExProperty, value); }
        }
        #endregion

        #region WaterMark
        public static readonly DependencyProperty WaterMarkProperty = null;

        [Category("WaterMark")]
        public string WaterMark
        {
            get { return (string)GetValue(WaterMarkProperty); }
            set { SetValue(WaterMarkProperty, value); }
        }

        /// <summary>
        /// The default watermark brush is a mid grey, RGB 112,112,112.
        /// </summary>
        public static readonly DependencyProperty WaterMarkColorProperty = null;

        [Category("WaterMark")]
        public Brush WaterMarkColor
        {
            get { return (Brush)GetValue(WaterMarkColorProperty); }
            set { SetValue(WaterMarkColorProperty, value); }
        }
        #endregion
    }
}
