/*
 * A WPF checkbox wrapper whose look comes from one sprite image sliced into 64x64 cells. Setting
 * CustomBackground rebuilds six ImageBrush properties, each viewing one cell. The columns are
 * unchecked at x=0 and checked at x=128; the rows are normal at y=0, hover at 64 and disabled at
 * 192. Mouse-down and mouse-up swap the current state's hover brush to the pressed row (y=128) and
 * back. Method-style accessors over the inner checkbox InternalCB give a simple get/set/enable
 * surface, and the inner Click is re-raised as this control's own Click routed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WPFComponent.Playback
{
    /// <summary>
    /// Interaction logic for CheckBox.xaml
    /// </summary>
    public partial class CheckBox : UserControl
    {
        public CheckBox()
        {
            InitializeComponent();
            // Assigning here fires CustomBackgroundChanged, so all six brushes exist once the
            // constructor returns. A later assignment replaces them.
            this.CustomBackground = new BitmapImage(new Uri("pack://Application:,,,/WPFComponent;Component/Playback/PlayCheckBox.png"));
        }

        /***************************** Adapter to WinCheckBox ********************************/
        /// <summary>
        /// SetValue : Set the selected status of checkbox 
        /// </summary>
        /// <param name="IsChecked">IsChecked</param>
        public void SetValue(bool? isChecked)
        {
            // Overloads DependencyObject.SetValue by parameter type. A single bool? argument
            // selects this method, while the property wrappers' two-argument calls still reach the
            // base method. Null puts the inner checkbox in its indeterminate state.
            InternalCB.IsChecked = isChecked;
        }


        /// <summary>
        /// GetValue : Get the selected status of checkbox
        /// </summary>
        /// <returns>return the selected ststus of checkbox</returns>
        public bool? GetValue()
        {
            // The parameterless signature keeps this apart from
            // DependencyObject.GetValue(DependencyProperty) used by the wrappers below.
            return this.InternalCB.IsChecked;
        }


        /// <summary>
        /// SetTooltip : Set the tip of checkbox 
        /// </summary>
        /// <param name="tip">the string of tip</param>
        public void SetTooltip(string tip)
        {
            this.InternalCB.ToolTip = tip;
        }
        
        /// <summary>
        /// EnableObject : set the type of checkbox to be normal or gray
        /// </summary>
        /// <param name="isEnabled">true is normal false is gray</param>
        /// <param name="needRedraw">redraw flag</param>
        public void EnableObject(bool isEnabled, bool needRedraw)
        {
            // Only IsEnabled on the inner checkbox is changed. The needRedraw argument is not
            // read.
            this.InternalCB.IsEnabled = isEnabled;
        }
        public void EnableObject(bool isEnabled)
        {
            // The one-argument form forwards with true and has the same effect.
            this.EnableObject(isEnabled, true);
        }

        /// <summary>
        /// IsChecked : Get or set checkbox selected status 
        /// </summary>
        ///<value>true is selected false is disselected</value>
        public bool? IsChecked
        {
            // Reads and writes the inner checkbox directly, as SetValue/GetValue do. All three
            // routes share one state, with no copy kept here.
            get { return this.InternalCB.IsChecked; }
            set { this.InternalCB.IsChecked = value; }
        }
        /********************************************************************************/
        #region event

        private static RoutedEvent InternalCBClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CheckBox));
        
        /// <summary>
        /// This Click is a new routed event owned by this class, not ButtonBase.Click, so handlers
        /// added here only run when InternalCB_Click raises it.
        /// </summary>
        public event RoutedEventHandler Click
        {
            add { this.AddHandler(InternalCBClickEvent, value); }
            remove { this.RemoveHandler(InternalCBClickEvent, value); }
        }
        #endregion


        #region CustomBackground
        public static readonly DependencyProperty CustomBackgroundProperty =
            DependencyProperty.Register("CustomBackground", typeof(ImageSource), typeof(WPFComponent.Playback.CheckBox),
            new PropertyMetadata(new PropertyChangedCallback(CustomBackgroundChanged)));

        public System.Windows.Media.ImageSource CustomBackground
        {
            get { return (System.Windows.Media.ImageSource)GetValue(CustomBackgroundProperty); }
            set { SetValue(CustomBackgroundProperty, value); }
        }

        /// <summary>
        /// Reads the new image back through the CustomBackground wrapper, which equals e.NewValue
        /// at this point. If the image is set to null, each brush is still created but has no image
        /// to draw.
        /// </summary>
        private static void CustomBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WPFComponent.Playback.CheckBox checkBox = d as CheckBox;
            if(checkBox != null)
            {
                // Absolute units make the Viewbox rectangles image coordinates rather than
                // fractions of the image. For example, Rect(0, 64, 64, 64) shows the 64x64 cell
                // starting 64 units down in the left column.
                checkBox.UncheckedNormalBrush = new ImageBrush(checkBox.CustomBackground);
                checkBox.UncheckedNormalBrush.ViewboxUnits = BrushMappingMode.Absolute;
                checkBox.UncheckedNormalBrush.Viewbox = new Rect(0, 0, 64, 64);

                checkBox.UncheckedHoverBrush = new ImageBrush(checkBox.CustomBackground);
                checkBox.UncheckedHoverBrush.ViewboxUnits = BrushMappingMode.Absolute;
                checkBox.UncheckedHoverBrush.Viewbox = new Rect(0, 64, 64, 64);

                checkBox.UncheckedDisabledBrush = new ImageBrush(checkBox.CustomBackground);
                checkBox.UncheckedDisabledBrush.ViewboxUnits = BrushMappingMode.Absolute;
                // Row 192 holds the disabled cells. Row 128 is skipped here because it is reserved
                // for the pressed look set in the mouse handlers.
                checkBox.UncheckedDisabledBrush.Viewbox = new Rect(0, 192, 64, 64);



                // The checked column starts at x=128. Its rows match the unchecked ones: 0 normal,
                // 64 hover, 192 disabled.
                checkBox.CheckedNormalBrush = new ImageBrush(checkBox.CustomBackground);
                checkBox.CheckedNormalBrush.ViewboxUnits = BrushMappingMode.Absolute;
                checkBox.CheckedNormalBrush.Viewbox = new Rect(128, 0, 64, 64);

                checkBox.CheckedHoverBrush = new ImageBrush(checkBox.CustomBackground);
                checkBox.CheckedHoverBrush.ViewboxUnits = BrushMappingMode.Absolute;
                checkBox.CheckedHoverBrush.Viewbox = new Rect(128, 64, 64, 64);

                checkBox.CheckedDisabledBrush = new ImageBrush(checkBox.CustomBackground);
                checkBox.CheckedDisabledBrush.ViewboxUnits = BrushMappingMode.Absolute;
                checkBox.CheckedDisabledBrush.Viewbox = new Rect(128, 192, 64, 64);
            }
        }
        #endregion


        #region UncheckedNormalBrush
        /// <summary>
        /// The DependencyProperty field is public while the wrapper is private, so markup and
        /// bindings can reach the brush by its property while code outside the class cannot set it
        /// through the wrapper.
        /// </summary>
        public static readonly DependencyProperty UncheckedNormalBrushProperty = 
            DependencyProperty.Register("UncheckedNormalBrush", typeof(System.Windows.Media.ImageBrush), typeof(WPFComponent.Playback.CheckBox));

        private System.Windows.Media.ImageBrush UncheckedNormalBrush
        {
            get { return (System.Windows.Media.ImageBrush)GetValue(UncheckedNormalBrushProperty); }
            set { SetValue(UncheckedNormalBrushProperty, value); }
        }
        #endregion

        #region UncheckedHoverBrush
        public static readonly DependencyProperty UncheckedHoverBrushProperty =
            DependencyProperty.Register("UncheckedHoverBrush", typeof(System.Windows.Media.ImageBrush), typeof(WPFComponent.Playback.CheckBox));

        private System.Windows.Media.ImageBrush UncheckedHoverBrush
        {
            get { return (System.Windows.Media.ImageBrush)GetValue(UncheckedHoverBrushProperty); }
            set { SetValue(UncheckedHoverBrushProperty, value); }
        }
        #endregion

        #region UncheckedDisabledBrush
        public static readonly DependencyProperty UncheckedDisabledBrushProperty =
            DependencyProperty.Register("UncheckedDisabledBrush", typeof(System.Windows.Media.ImageBrush), typeof(WPFComponent.Playback.CheckBox));

        private System.Windows.Media.ImageBrush UncheckedDisabledBrush
        {
            get { return (System.Windows.Media.ImageBrush)GetValue(UncheckedDisabledBrushProperty); }
            set { SetValue(UncheckedDisabledBrushProperty, value); }
        }
        #endregion

        #region CheckedNormalBrush
        public static readonly DependencyProperty CheckedNormalBrushProperty =
            DependencyProperty.Register("CheckedNormalBrush", typeof(System.Windows.Media.ImageBrush), typeof(WPFComponent.Playback.CheckBox));

        private System.Windows.Media.ImageBrush CheckedNormalBrush
        {
            get { return (System.Windows.Media.ImageBrush)GetValue(CheckedNormalBrushProperty); }
            set { SetValue(CheckedNormalBrushProperty, value); }
        }
        #endregion

        #region CheckedHoverBrush
        public static readonly DependencyProperty CheckedHoverBrushProperty =
            DependencyProperty.Register("CheckedHoverBrush", typeof(System.Windows.Media.ImageBrush), typeof(WPFComponent.Playback.CheckBox));

        /// <summary>
        /// Unlike the other five brush wrappers, this one is public.
        /// </summary>
        public System.Windows.Media.ImageBrush CheckedHoverBrush
        {
            get { return (System.Windows.Media.ImageBrush)GetValue(CheckedHoverBrushProperty); }
            set { SetValue(CheckedHoverBrushProperty, value); }
        }
        #endregion

        #region CheckedDisabledBrush
        public static readonly DependencyProperty CheckedDisabledBrushProperty =
            DependencyProperty.Register("CheckedDisabledBrush", typeof(System.Windows.Media.ImageBrush), typeof(WPFComponent.Playback.CheckBox));

        private System.Windows.Media.ImageBrush CheckedDisabledBrush
        {
            get { return (System.Windows.Media.ImageBrush)GetValue(CheckedDisabledBrushProperty); }
            set { SetValue(CheckedDisabledBrushProperty, value); }
        }
        #endregion

        /// <summary>
        /// A preview (tunneling) handler, so it runs before the inner checkbox processes the press.
        /// It replaces only the hover brush of the current state with a pressed-row brush, since
        /// the pointer is over the control while pressing.
        /// </summary>
        private void InternalCB_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Controls.CheckBox checkBox = sender as System.Windows.Controls.CheckBox;
            if (checkBox != null)
            {
                // Two separate comparisons against true and false leave a null (indeterminate)
                // IsChecked matching neither branch, so nothing changes in that state.
                if (checkBox.IsChecked == true)
                {
                    CheckedHoverBrush = new ImageBrush(CustomBackground);
                    CheckedHoverBrush.ViewboxUnits = BrushMappingMode.Absolute;
                    CheckedHoverBrush.Viewbox = new Rect(128, 128, 64, 64);
                }
                if (checkBox.IsChecked == false)
                {
                    UncheckedHoverBrush = new ImageBrush(CustomBackground);
                    UncheckedHoverBrush.ViewboxUnits = BrushMappingMode.Absolute;
                    UncheckedHoverBrush.Viewbox = new Rect(0, 128, 64, 64);
                }
            }
        }

        /// <summary>
        /// Restores the hover brush to row 64. Because this preview handler runs before the inner
        /// checkbox handles the release, IsChecked still holds the state that was pressed, which is
        /// the state whose brush mouse-down changed.
        /// </summary>
        private void InternalCB_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Controls.CheckBox checkBox = sender as System.Windows.Controls.CheckBox;
            if (checkBox != null)
            {
                // Example: press while checked sets the checked hover view to (128,128), and
                // release resets it to (128,64) before any toggle. After the toggle, the unchecked
                // hover brush is already at (0,64).
                if (checkBox.IsChecked == true)
                {
                    CheckedHoverBrush = new ImageBrush(CustomBackground);
                    CheckedHoverBrush.ViewboxUnits = BrushMappingMode.Absolute;
                    CheckedHoverBrush.Viewbox = new Rect(128, 64, 64, 64);
                }
                if (checkBox.IsChecked == false)
                {
                    UncheckedHoverBrush = new ImageBrush(CustomBackground);
                    UncheckedHoverBrush.ViewboxUnits = BrushMappingMode.Absolute;
                    UncheckedHoverBrush.Viewbox = new Rect(0, 64, 64, 64);
                }
            }
        }

        /// <summary>
        /// Builds the args with this class's event and Source set to this, so handlers see the
        /// wrapper rather than InternalCB as the sender of the click. The inner event is not marked
        /// handled and keeps bubbling as well.
        /// </summary>
        private void InternalCB_Click(object sender, RoutedEventArgs e)
        {
            // Create event instance.
            RoutedEventArgs args = new RoutedEventArgs(CheckBox.InternalCBClickEvent);
            // Set event source.
            args.Source = this;
            // Raise event.
            this.RaiseEvent(args);
        }
    }
}
