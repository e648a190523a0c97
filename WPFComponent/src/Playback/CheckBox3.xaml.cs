/*
 * Wraps an inner check box (InternalCheckBox) in a user control that exposes its three-state check
 * value, its enabled flag, a tooltip for each state and sixteen TileBrush dependency properties
 * for images. The constructor cuts one sprite image into eight 64x64 brushes and stores them in
 * the Graphic properties, while the Image properties start null. Clicks and check changes on the
 * inner box are re-raised as this control's own bubbling Click, Checked and Unchecked routed
 * events, with Source set to this control. Each check change also swaps the inner box's tooltip
 * between the two stored tooltip objects.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WPFComponent.Common;
using System.ComponentModel;

namespace WPFComponent.Playback
{
    public partial class CheckBox3 : UserControl, IID
    {
        /// <summary>
        /// Both tooltip objects are kept here even while not shown; the Checked and Unchecked
        /// handlers copy one of them to InternalCheckBox.ToolTip on each state change.
        /// </summary>
        object  _checkedTip   = null;
        object  _uncheckedTip = null;
        /// <summary>
        /// Backing value for ID; nothing else in the control reads it.
        /// </summary>
        int     _id           = 0;

        //
        // 构造 相关
        //
        #region 构造 Constructed

        public CheckBox3()
        {
            // Must run before anything else, because it creates the named InternalCheckBox that
            // the other members use.
            InitializeComponent();

            {
                // One image holds all eight looks as a grid of 64x64 cells: checked looks are in
                // the column at x 0 and unchecked looks in the column at x 128, with rows at y 0,
                // 64, 128 and 192 for normal, hot, pressed and disabled.
                string ImgName = @"pack://Application:,,,/WPFComponent;Component/Playback/Resources/greencheckbox.png";
                Uri uri = new Uri(ImgName, UriKind.Absolute);
                // All eight brushes share this one BitmapImage and differ only in the Viewbox they
                // cut from it.
                ImageSource urlSrc = new BitmapImage(uri);

                CheckedNormalGraphic = new ImageBrush(urlSrc);
                // Absolute viewbox units make the Rect values image coordinates rather than
                // fractions of the image; with the default relative units, Rect(0, 64, 64, 64)
                // would fall far outside the 0 to 1 range.
                CheckedNormalGraphic.ViewboxUnits = BrushMappingMode.Absolute;
                CheckedNormalGraphic.Viewbox = new Rect(0, 0, 64, 64);

                CheckedHotGraphic = new ImageBrush(urlSrc);
                CheckedHotGraphic.ViewboxUnits = BrushMappingMode.Absolute;
                CheckedHotGraphic.Viewbox = new Rect(0, 64, 64, 64);

                CheckedPressedGraphic = new ImageBrush(urlSrc);
                CheckedPressedGraphic.ViewboxUnits = BrushMappingMode.Absolute;
                CheckedPressedGraphic.Viewbox = new Rect(0, 128, 64, 64);

                CheckedDisabledGraphic = new ImageBrush(urlSrc);
                CheckedDisabledGraphic.ViewboxUnits = BrushMappingMode.Absolute;
                CheckedDisabledGraphic.Viewbox = new Rect(0, 192, 64, 64);

                UncheckedNormalGraphic = new ImageBrush(urlSrc);
                UncheckedNormalGraphic.ViewboxUnits = BrushMappingMode.Absolute;
                // Worked example: Rect(128, 0, 64, 64) selects the cell from x 128 to 192 and y 0
                // to 64, the top cell of the unchecked column.
                UncheckedNormalGraphic.Viewbox = new Rect(128, 0, 64, 64);

                UncheckedHotGraphic = new ImageBrush(urlSrc);
                UncheckedHotGraphic.ViewboxUnits = BrushMappingMode.Absolute;
                UncheckedHotGraphic.Viewbox = new Rect(128, 64, 64, 64);

                UncheckedPressedGraphic = new ImageBrush(urlSrc);
                UncheckedPressedGraphic.ViewboxUnits = BrushMappingMode.Absolute;
                UncheckedPressedGraphic.Viewbox = new Rect(128, 128, 64, 64);

                UncheckedDisabledGraphic = new ImageBrush(urlSrc);
                UncheckedDisabledGraphic.ViewboxUnits = BrushMappingMode.Absolute;
                UncheckedDisabledGraphic.Viewbox = new Rect(128, 192, 64, 64);
            }
        }

        #endregion

        //
        // 公共 Public
        //
        #region 公共 Public

        public void SetValue(Nullable<Boolean> isChecked)
        {
            // This one-argument overload sits beside DependencyObject.SetValue(DependencyProperty,
            // object), and the compiler picks by argument count, so the brush property setters
            // below still reach the base method. Passing null gives the indeterminate state.
            InternalCheckBox.IsChecked = isChecked;
        }

        /// <summary>
        /// Takes no parameters, so it does not clash with
        /// DependencyObject.GetValue(DependencyProperty), which the brush properties use. Returns
        /// true, false or null straight from the inner box.
        /// </summary>
        public Nullable<Boolean> GetValue()
        {
            return InternalCheckBox.IsChecked;
        }

        /// <summary>
        /// Only the inner check box is enabled or disabled; the UserControl's own IsEnabled is left
        /// as it is.
        /// </summary>
        public void EnableObject(Boolean isEnabled, Boolean needRedraw)
        {
            InternalCheckBox.IsEnabled = isEnabled;
        }

        public void EnableObject(Boolean isEnabled)
        {
            EnableObject(isEnabled, true);
        }

        /// <summary>
        /// Same value as GetValue and SetValue, in property form. Because a change goes through the
        /// inner box, that box raises its own Checked or Unchecked event, as WPF toggle buttons do
        /// for changes made in code.
        /// </summary>
        public Nullable<Boolean> IsChecked
        {
            get
            {
                return InternalCheckBox.IsChecked;
            }
            set
            {
                InternalCheckBox.IsChecked = value;
            }
        }

        /// <summary>
        /// Stores the tooltip for the checked state and shows it at once only if the box is checked
        /// right now; otherwise it waits for the next check.
        /// </summary>
        public object CheckedTooltip
        {
            get
            {
                return _checkedTip;
            }
            set
            {
                _checkedTip = value;

                Nullable<Boolean> isChecked = InternalCheckBox.IsChecked;
                if (isChecked.GetValueOrDefault() && isChecked.HasValue)
                {
                    InternalCheckBox.ToolTip = _checkedTip;
                }
            }
        }

        public object UncheckedTooltip
        {
            get
            {
                return _uncheckedTip;
            }
            set
            {
                _uncheckedTip = value;

                Nullable<Boolean> isChecked = InternalCheckBox.IsChecked;
                // Applies only when IsChecked is exactly false. For null (indeterminate),
                // GetValueOrDefault gives false but HasValue fails, so neither tooltip setter
                // touches ToolTip in that state.
                if (!isChecked.GetValueOrDefault() && isChecked.HasValue)
                {
                    InternalCheckBox.ToolTip = _uncheckedTip;
                }
            }
        }

        /// <summary>
        /// The eight Image properties have no default and the constructor leaves them unset, so
        /// they read null until a caller or XAML assigns a brush.
        /// </summary>
        public TileBrush CheckedNormalImage
        {
            get { return (TileBrush)GetValue(CheckedNormalImageProperty); }
            set { SetValue(CheckedNormalImageProperty, value); }
        }

        public TileBrush CheckedHotImage
        {
            get { return (TileBrush)GetValue(CheckedHotImageProperty); }
            set { SetValue(CheckedHotImageProperty, value); }
        }

        public TileBrush CheckedPressedImage
        {
            get { return (TileBrush)GetValue(CheckedPressedImageProperty); }
            set { SetValue(CheckedPressedImageProperty, value); }
        }

        public TileBrush CheckedDisabledImage
        {
            get { return (TileBrush)GetValue(CheckedDisabledImageProperty); }
            set { SetValue(CheckedDisabledImageProperty, value); }
        }

        public TileBrush UncheckedNormalImage
        {
            get { return (TileBrush)GetValue(UncheckedNormalImageProperty); }
            set { SetValue(UncheckedNormalImageProperty, value); }
        }

        public TileBrush UncheckedHotImage
        {
            get { return (TileBrush)GetValue(UncheckedHotImageProperty); }
            set { SetValue(UncheckedHotImageProperty, value); }
        }

        public TileBrush UncheckedPressedImage
        {
            get { return (TileBrush)GetValue(UncheckedPressedImageProperty); }
            set { SetValue(UncheckedPressedImageProperty, value); }
        }

        public TileBrush UncheckedDisabledImage
        {
            get { return (TileBrush)GetValue(UncheckedDisabledImageProperty); }
            set { SetValue(UncheckedDisabledImageProperty, value); }
        }

        /// <summary>
        /// The eight Graphic properties receive the sprite brushes in the constructor as local
        /// values, which outrank style setters; assigning one of them later replaces that single
        /// look only.
        /// </summary>
        public TileBrush CheckedNormalGraphic
        {
            get { return (TileBrush)GetValue(CheckedNormalGraphicProperty); }
            set { SetValue(CheckedNormalGraphicProperty, value); }
        }

        public TileBrush CheckedHotGraphic
        {
            get { return (TileBrush)GetValue(CheckedHotGraphicProperty); }
            set { SetValue(CheckedHotGraphicProperty, value); }
        }

        public TileBrush CheckedPressedGraphic
        {
            get { return (TileBrush)GetValue(CheckedPressedGraphicProperty); }
            set { SetValue(CheckedPressedGraphicProperty, value); }
        }

        public TileBrush CheckedDisabledGraphic
        {
            get { return (TileBrush)GetValue(CheckedDisabledGraphicProperty); }
            set { SetValue(CheckedDisabledGraphicProperty, value); }
        }

        public TileBrush UncheckedNormalGraphic
        {
            get { return (TileBrush)GetValue(UncheckedNormalGraphicProperty); }
            set { SetValue(UncheckedNormalGraphicProperty, value); }
        }

        public TileBrush UncheckedHotGraphic
        {
            get { return (TileBrush)GetValue(UncheckedHotGraphicProperty); }
            set { SetValue(UncheckedHotGraphicProperty, value); }
        }

        public TileBrush UncheckedPressedGraphic
        {
            get { return (TileBrush)GetValue(UncheckedPressedGraphicProperty); }
            set { SetValue(UncheckedPressedGraphicProperty, value); }
        }

        public TileBrush UncheckedDisabledGraphic
        {
            get { return (TileBrush)GetValue(UncheckedDisabledGraphicProperty); }
            set { SetValue(UncheckedDisabledGraphicProperty, value); }
        }

        /// <summary>
        /// The public events attach handlers to the private routed events through AddHandler, so
        /// listeners receive what the three handlers below raise. Because the events bubble,
        /// ancestor elements can listen as well.
        /// </summary>
        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickedEvent, value); }
            remove { RemoveHandler(ClickedEvent, value); }
        }

        public event RoutedEventHandler Checked
        {
            add { AddHandler(CheckedEvent, value); }
            remove { RemoveHandler(CheckedEvent, value); }
        }

        public event RoutedEventHandler Unchecked
        {
            add { AddHandler(UncheckedEvent, value); }
            remove { RemoveHandler(UncheckedEvent, value); }
        }

        #endregion

        //
        // UI事件
        //
        #region UI事件 ListPlay event

        /// <summary>
        /// 单击事件
        /// </summary>
        private void InternalCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Fresh args carry ClickedEvent with Source set to this control, so handlers see the
            // CheckBox3 rather than its inner box as the origin of the click.
            RoutedEventArgs newEventArgs      = new RoutedEventArgs();
                            newEventArgs.RoutedEvent = ClickedEvent;
                            newEventArgs.Source      = this;
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Checked事件
        /// </summary>
        private void InternalCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Set before raising, so handlers of Checked already find the checked tooltip on the
            // inner box.
            InternalCheckBox.ToolTip = _checkedTip;       //设置显示的TOOLTIP

            RoutedEventArgs newEventArgs      = new RoutedEventArgs();
                            newEventArgs.RoutedEvent = CheckedEvent;
                            newEventArgs.Source      = this;
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Unchecked事件
        /// </summary>
        private void InternalCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // The tooltip changes before UncheckedEvent is raised, the same order as in the
            // checked handler.
            InternalCheckBox.ToolTip = _uncheckedTip;       //设置显示的TOOLTIP

            RoutedEventArgs newEventArgs      = new RoutedEventArgs();
                            newEventArgs.RoutedEvent = UncheckedEvent;
                            newEventArgs.Source      = this;
            RaiseEvent(newEventArgs);
        }

        #endregion

        //
        // 依赖属性 Property
        //
        #region 依赖属性 Property

        public int ID
        {
            // A plain CLR property over _id rather than a dependency property, so it cannot be a
            // binding target or be set by a style.
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Registered without metadata, so each of these brush properties defaults to null and has
        /// no change callback.
        /// </summary>
        public static readonly DependencyProperty CheckedNormalImageProperty =
            DependencyProperty.Register("CheckedNormalImage", typeof(TileBrush), typeof(CheckBox3));

        public static readonly DependencyProperty CheckedHotImageProperty =
            DependencyProperty.Register("CheckedHotImage", typeof(TileBrush), typeof(CheckBox3));

        public static readonly DependencyProperty CheckedPressedImageProperty =
            DependencyProperty.Register("CheckedPressedImage", typeof(TileBrush), typeof(CheckBox3));

        public static readonly DependencyProperty CheckedDisabledImageProperty =
            DependencyProperty.Register("CheckedDisabledImage", typeof(TileBrush), typeof(CheckBox3));

        public static readonly DependencyProperty UncheckedNormalImageProperty =
            DependencyProperty.Register("UncheckedNormalImage", typeof(TileBrush), typeof(CheckBox3));

        public static readonly DependencyProperty UncheckedHotImageProperty =
            DependencyProperty.Register("UncheckedHotImage", typeof(TileBrush), typeof(CheckBox3));

        public static readonly DependencyProperty UncheckedPressedImageProperty =
            DependencyProperty.Register("UncheckedPressedImage", typeof(TileBrush), typeof(CheckBox3));

        public static readonly DependencyProperty UncheckedDisabledImageProperty =
            DependencyProperty.Register("UncheckedDisabledImage", typeof(TileBrush), typeof(CheckBox3));

        public static readonly DependencyProperty CheckedNormalGraphicProperty =
            DependencyProperty.Register("CheckedNormalGraphic", typeof(TileBrush), typeof(CheckBox3));

        public static readonly DependencyProperty CheckedHotGraphicProperty =
            DependencyProperty.Register("CheckedHotGraphic", typeof(TileBrush), typeof(CheckBox3));

        public static readonly DependencyProperty CheckedPressedGraphicProperty =
            DependencyProperty.Register("CheckedPressedGraphic", typeof(TileBrush), typeof(CheckBox3));

        public static readonly DependencyProperty CheckedDisabledGraphicProperty =
            DependencyProperty.Register("CheckedDisabledGraphic", typeof(TileBrush), typeof(CheckBox3));

        public static readonly DependencyProperty UncheckedNormalGraphicProperty =
            DependencyProperty.Register("UncheckedNormalGraphic", typeof(TileBrush), typeof(CheckBox3));

        public static readonly DependencyProperty UncheckedHotGraphicProperty =
            DependencyProperty.Register("UncheckedHotGraphic", typeof(TileBrush), typeof(CheckBox3));

        public static readonly DependencyProperty UncheckedPressedGraphicProperty =
            DependencyProperty.Register("UncheckedPressedGraphic", typeof(TileBrush), typeof(CheckBox3));

        public static readonly DependencyProperty UncheckedDisabledGraphicProperty =
            DependencyProperty.Register("UncheckedDisabledGraphic", typeof(TileBrush), typeof(CheckBox3));

        /// <summary>
        /// These three are registered once for the type with bubbling routing. Their names match
        /// the inner CheckBox events, but their owner is CheckBox3, so they are separate
        /// RoutedEvent objects.
        /// </summary>
        private static RoutedEvent ClickedEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CheckBox3));

        private static RoutedEvent CheckedEvent = EventManager.RegisterRoutedEvent("Checked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CheckBox3));

        private static RoutedEvent UncheckedEvent = EventManager.RegisterRoutedEvent("Unchecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CheckBox3));

        #endregion
    }
}
