/*
 * Wraps an inner checkbox in a user control that shows its state by painting a background cut from
 * sprite images. Setting each background image property slices that image into 24-by-24 tiles
 * stacked vertically and keeps them as brushes. UpdateRectBackground then picks one brush from the
 * enabled state, IsChecked and two mouse flags, and stores it in RectBackBrush. The public
 * setters, the image callbacks and most mouse handlers end in that redraw; button-up leaves it to
 * the Click handler. Clicks are re-raised as this control's own bubbling Click event.
 */
#region Using Directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using System.Windows.Media.Imaging;

#endregion

namespace WPFComponent.Playback
{
    public partial class CheckBox2 : UserControl
    {
        #region Private Data Members

        /// <summary>
        /// Brushes for the checked state, one per tile row of CheckedBackground.
        /// CheckedBackgroundChanged rebuilds all four together, and they stay null until it runs.
        /// </summary>
        private TileBrush _checkedNormalBrush = null;
        private TileBrush _checkedHoverBrush = null;
        private TileBrush _checkedPressedBrush = null;
        private TileBrush _checkedDisabledBrush = null;

        /// <summary>
        /// The same four tiles, cut from UncheckedBackground.
        /// </summary>
        private TileBrush _unCheckedNormalBrush = null;
        private TileBrush _unCheckedHoverBrush = null;
        private TileBrush _unCheckedPressedBrush = null;
        private TileBrush _unCheckedDisabledBrush = null;

        /// <summary>
        /// Tiles for the indeterminate state, cut from HalfcheckedBackground.
        /// </summary>
        private TileBrush _halfCheckedNormalBrush = null;
        private TileBrush _halfCheckedHoverBrush = null;
        private TileBrush _halfCheckedPressedBrush = null;
        private TileBrush _halfCheckedDisabledBrush = null;

        /// <summary>
        /// Mouse flags read by UpdateRectBackground; when both are true, pressed wins over hover.
        /// </summary>
        private bool _isMouseOver = false;
        private bool _isPressed = false;

        #endregion

        #region Constructor(s)

        public CheckBox2()
        {
            // InitializeComponent must run before the images are assigned. Assigning them fires
            // the change callbacks, which call UpdateRectBackground and read InternalCheckBox, and
            // InternalCheckBox exists only after the markup is loaded.
            this.InitializeComponent();

            // Default sprites come from this assembly's resources through pack URIs. The change
            // from null fires the callbacks that build the checked and unchecked brushes.
            // HalfcheckedBackground is not set here, so the indeterminate state paints with a null
            // brush until a caller supplies an image.
            this.CheckedBackground = new BitmapImage(new Uri("pack://Application:,,,/WPFComponent;Component/Playback/Resources/img_pb_playback.png", UriKind.Absolute));
            this.UncheckedBackground = new BitmapImage(new Uri("pack://Application:,,,/WPFComponent;Component/Playback/Resources/img_pb_playback_pause.png", UriKind.Absolute));
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Overloads the inherited SetValue and GetValue by parameter count, so the calls below
        /// that pass a DependencyProperty still reach the property system. Like the IsChecked
        /// setter, this sets the inner state and then redraws.
        /// </summary>
        public void SetValue(bool? isChecked)
        {
            this.InternalCheckBox.IsChecked = isChecked;
            this.UpdateRectBackground();
        }

        public bool? GetValue()
        {
            return this.InternalCheckBox.IsChecked;
        }

        public void SetTooltip(string tip)
        {
            this.InternalCheckBox.ToolTip = tip;
        }

        /// <summary>
        /// Redraws after toggling so the tile follows the new enabled state.
        /// </summary>
        public void EnableObject(bool isEnabled, bool needRedraw)
        {
            this.InternalCheckBox.IsEnabled = isEnabled;
            this.UpdateRectBackground();
        }

        /// <summary>
        /// Shorter form that passes true for needRedraw.
        /// </summary>
        public void EnableObject(bool isEnabled)
        {
            this.EnableObject(isEnabled, true);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// This reads and writes the inner checkbox directly; a write redraws the background.
        /// </summary>
        public bool? IsChecked
        {
            get
            {
                return this.InternalCheckBox.IsChecked;
            }
            set
            {
                this.InternalCheckBox.IsChecked = value;
                this.UpdateRectBackground();
            }
        }

        /// <summary>
        /// A routed event owned by this control and registered once per type. It is a separate
        /// event from the inner checkbox's own Click, so handlers added here fire only when
        /// InternalCheckBox_Click re-raises it.
        /// </summary>
        private static RoutedEvent InternalCheckBoxClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CheckBox2));
        public event RoutedEventHandler Click
        {
            add { AddHandler(InternalCheckBoxClickEvent, value); }
            remove { RemoveHandler(InternalCheckBoxClickEvent, value); }
        }
        #endregion

        #region Public Dependency Properties

        /// <summary>
        /// WPF invokes the change callback only when the stored value actually changes, so
        /// assigning the same ImageSource again does not rebuild the brushes.
        /// </summary>
        public static readonly DependencyProperty CheckedBackgroundProperty = DependencyProperty.Register("CheckedBackground",
                                                                                                          typeof(ImageSource), typeof(CheckBox2), new PropertyMetadata(CheckedBackgroundChanged));
        public ImageSource CheckedBackground
        {
            get
            {
                return (ImageSource)GetValue(CheckedBackgroundProperty);
            }
            set
            {
                SetValue(CheckedBackgroundProperty, value);
            }
        }
        /// <summary>
        /// Tiles are placed in the image's own units through absolute viewbox mapping, each 24 wide
        /// and 24 tall. Normal sits at y 0, hover at y 24, pressed at y 48 and disabled at y 72, so
        /// a 24-by-96 sprite holds all four. Each brush is a fresh ImageBrush over the same source.
        /// </summary>
        private static void CheckedBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CheckBox2 cb = d as CheckBox2;
            if (cb != null)
            {
                cb.CheckedNormalBrush = new ImageBrush(cb.CheckedBackground);
                cb.CheckedNormalBrush.ViewboxUnits = BrushMappingMode.Absolute;
                cb.CheckedNormalBrush.Viewbox = new Rect(0.0, 0.0, 24.0, 24.0);

                cb.CheckedHoverBrush = new ImageBrush(cb.CheckedBackground);
                cb.CheckedHoverBrush.ViewboxUnits = BrushMappingMode.Absolute;
                cb.CheckedHoverBrush.Viewbox = new Rect(0.0, 24.0, 24.0, 24.0);

                cb.CheckedPressedBrush = new ImageBrush(cb.CheckedBackground);
                cb.CheckedPressedBrush.ViewboxUnits = BrushMappingMode.Absolute;
                cb.CheckedPressedBrush.Viewbox = new Rect(0.0, 48.0, 24.0, 24.0);

                cb.CheckedDisabledBrush = new ImageBrush(cb.CheckedBackground);
                cb.CheckedDisabledBrush.ViewboxUnits = BrushMappingMode.Absolute;
                cb.CheckedDisabledBrush.Viewbox = new Rect(0.0, 72.0, 24.0, 24.0);

                // Redraws at once so a new image shows without waiting for a mouse or state
                // change.
                cb.UpdateRectBackground();
            }
        }

        public static readonly DependencyProperty UncheckedBackgroundProperty = DependencyProperty.Register("UncheckedBackground",
                                                                                                          typeof(ImageSource), typeof(CheckBox2), new PropertyMetadata(UncheckedBackgroundChanged));
        public ImageSource UncheckedBackground
        {
            get
            {
                return (ImageSource)GetValue(UncheckedBackgroundProperty);
            }
            set
            {
                SetValue(UncheckedBackgroundProperty, value);
            }
        }
        /// <summary>
        /// Applies the same slicing as the checked callback, this time to the unchecked sprite.
        /// </summary>
        private static void UncheckedBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CheckBox2 cb = d as CheckBox2;
            if (cb != null)
            {
                cb.UncheckedNormalBrush = new ImageBrush(cb.UncheckedBackground);
                cb.UncheckedNormalBrush.ViewboxUnits = BrushMappingMode.Absolute;
                cb.UncheckedNormalBrush.Viewbox = new Rect(0.0, 0.0, 24.0, 24.0);

                cb.UncheckedHoverBrush = new ImageBrush(cb.UncheckedBackground);
                cb.UncheckedHoverBrush.ViewboxUnits = BrushMappingMode.Absolute;
                cb.UncheckedHoverBrush.Viewbox = new Rect(0.0, 24.0, 24.0, 24.0);

                cb.UncheckedPressedBrush = new ImageBrush(cb.UncheckedBackground);
                cb.UncheckedPressedBrush.ViewboxUnits = BrushMappingMode.Absolute;
                cb.UncheckedPressedBrush.Viewbox = new Rect(0.0, 48.0, 24.0, 24.0);

                cb.UncheckedDisabledBrush = new ImageBrush(cb.UncheckedBackground);
                cb.UncheckedDisabledBrush.ViewboxUnits = BrushMappingMode.Absolute;
                cb.UncheckedDisabledBrush.Viewbox = new Rect(0.0, 72.0, 24.0, 24.0);

                cb.UpdateRectBackground();
            }
        }

        public static readonly DependencyProperty HalfcheckedBackgroundProperty = DependencyProperty.Register("HalfcheckedBackground",
                                                                                                          typeof(ImageSource), typeof(CheckBox2), new PropertyMetadata(HalfcheckedBackgroundChanged));
        public ImageSource HalfcheckedBackground
        {
            get
            {
                return (ImageSource)GetValue(HalfcheckedBackgroundProperty);
            }
            set
            {
                SetValue(HalfcheckedBackgroundProperty, value);
            }
        }
        /// <summary>
        /// Cuts only the top 24-by-24 tile into HalfCheckedNormalBrush, the one indeterminate brush
        /// that UpdateRectBackground reads.
        /// </summary>
        private static void HalfcheckedBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CheckBox2 cb = d as CheckBox2;
            if (cb != null)
            {
                cb.HalfCheckedNormalBrush = new ImageBrush(cb.HalfcheckedBackground);
                cb.HalfCheckedNormalBrush.ViewboxUnits = BrushMappingMode.Absolute;
                cb.HalfCheckedNormalBrush.Viewbox = new Rect(0.0, 0.0, 24.0, 24.0);

                cb.UpdateRectBackground();
            }
        }
        #endregion

        #region Internal Properties

        /// <summary>
        /// Plain field-backed accessors: the change callbacks write these and UpdateRectBackground
        /// reads them.
        /// </summary>
        private TileBrush CheckedNormalBrush
        {
            get
            {
                return _checkedNormalBrush;
            }
            set
            {
                _checkedNormalBrush = value;
            }
        }

        private TileBrush CheckedHoverBrush
        {
            get
            {
                return _checkedHoverBrush;
            }
            set
            {
                _checkedHoverBrush = value;
            }
        }

        private TileBrush CheckedPressedBrush
        {
            get
            {
                return _checkedPressedBrush;
            }
            set
            {
                _checkedPressedBrush = value;
            }
        }

        private TileBrush CheckedDisabledBrush
        {
            get
            {
                return _checkedDisabledBrush;
            }
            set
            {
                _checkedDisabledBrush = value;
            }
        }

        private TileBrush UncheckedNormalBrush
        {
            get
            {
                return _unCheckedNormalBrush;
            }
            set
            {
                _unCheckedNormalBrush = value;
            }
        }

        private TileBrush UncheckedHoverBrush
        {
            get
            {
                return _unCheckedHoverBrush;
            }
            set
            {
                _unCheckedHoverBrush = value;
            }
        }

        private TileBrush UncheckedPressedBrush
        {
            get
            {
                return _unCheckedPressedBrush;
            }
            set
            {
                _unCheckedPressedBrush = value;
            }
        }

        private TileBrush UncheckedDisabledBrush
        {
            get
            {
                return _unCheckedDisabledBrush;
            }
            set
            {
                _unCheckedDisabledBrush = value;
            }
        }

        private TileBrush HalfCheckedNormalBrush
        {
            get
            {
                return _halfCheckedNormalBrush;
            }
            set
            {
                _halfCheckedNormalBrush = value;
            }
        }

        private TileBrush HalfCheckedHoverBrush
        {
            get
            {
                return _halfCheckedHoverBrush;
            }
            set
            {
                _halfCheckedHoverBrush = value;
            }
        }

        private TileBrush HalfCheckedPressedBrush
        {
            get
            {
                return _halfCheckedPressedBrush;
            }
            set
            {
                _halfCheckedPressedBrush = value;
            }
        }

        private TileBrush HalfCheckedDisabledBrush
        {
            get
            {
                return _halfCheckedDisabledBrush;
            }
            set
            {
                _halfCheckedDisabledBrush = value;
            }
        }

        /// <summary>
        /// Kept as a dependency property rather than a field so the property system can carry the
        /// chosen brush to anything bound to it. It is registered without metadata, so it starts
        /// null.
        /// </summary>
        private static readonly DependencyProperty RectBackBrushProperty = DependencyProperty.Register("RectBackBrush",
                                                                                                       typeof(TileBrush), typeof(CheckBox2));
        private TileBrush RectBackBrush
        {
            get
            {
                return (TileBrush)GetValue(RectBackBrushProperty);
            }
            set
            {
                SetValue(RectBackBrushProperty, value);
            }
        }
        #endregion

        #region InternalCheckBox Event Handling Methods

        /// <summary>
        /// Enter and leave are ignored while a press is in progress, so the pressed tile stays even
        /// if the pointer leaves. The hover flag keeps the value it had before the press.
        /// </summary>
        private void InternalCheckBox_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this._isPressed == false)
            {
                this._isMouseOver = true;
                this.UpdateRectBackground();
            }
        }

        private void InternalCheckBox_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this._isPressed == false)
            {
                this._isMouseOver = false;
                this.UpdateRectBackground();
            }
        }

        /// <summary>
        /// The tunnelling preview event reaches this handler before the checkbox handles the
        /// button-down itself, so the pressed tile shows as soon as the button goes down.
        /// </summary>
        private void InternalCheckBox_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this._isPressed = true;
            this.UpdateRectBackground();
        }

        /// <summary>
        /// No redraw happens here. On a completed click, the Click handler that follows does the
        /// redraw with the flag already cleared.
        /// </summary>
        private void InternalCheckBox_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this._isPressed = false;
        }

        /// <summary>
        /// Click comes after the inner checkbox has toggled IsChecked, so the redraw uses the new
        /// state. By this point the preview button-up has already cleared _isPressed, so the hover
        /// or normal tile is chosen rather than pressed. The control's own Click is raised after.
        /// </summary>
        private void InternalCheckBox_Click(object sender, RoutedEventArgs e)
        {
            this.UpdateRectBackground();
            // The new event's source is this control, so listeners further up see CheckBox2 as the
            // origin rather than the inner checkbox.
            this.RaiseEvent(new RoutedEventArgs(InternalCheckBoxClickEvent, this));
        }
        #endregion

        #region Update BackGround

        /// <summary>
        /// Chooses by enabled state, then by IsChecked, then pressed over hover over normal. For
        /// example, enabled, checked, hovered and not pressed gives CheckedHoverBrush. Pressed
        /// while hovered gives CheckedPressedBrush, because the pressed test comes first.
        /// </summary>
        private void UpdateRectBackground()
        {
            if (InternalCheckBox.IsEnabled == true)
            {
                if (InternalCheckBox.IsChecked == true)
                {
                    // The normal tile is assigned first as the fallback and is replaced only when
                    // a mouse flag applies, so the order of the two assignments matters.
                    this.RectBackBrush = this.CheckedNormalBrush;
                    if (_isPressed == true)
                    {
                        this.RectBackBrush = this.CheckedPressedBrush;
                    }
                    else if (_isMouseOver == true)
                    {
                        this.RectBackBrush = this.CheckedHoverBrush;
                    }
                }
                else if (InternalCheckBox.IsChecked == false)
                {
                    // The unchecked path mirrors the checked one, using the unchecked tiles.
                    this.RectBackBrush = this.UncheckedNormalBrush;
                    if (_isPressed == true)
                    {
                        this.RectBackBrush = this.UncheckedPressedBrush;
                    }
                    else if (_isMouseOver == true)
                    {
                        this.RectBackBrush = this.UncheckedHoverBrush;
                    }
                }
                else
                {
                    // A null IsChecked, the indeterminate state, lands here and uses the
                    // half-checked normal tile.
                    this.RectBackBrush = this.HalfCheckedNormalBrush;
                    if (_isPressed == true)
                    {
                    }
                    else if (_isMouseOver == true)
                    {
                    }
                }

            }
            else
            {
                if (InternalCheckBox.IsChecked == true)
                {
                }
                else if (InternalCheckBox.IsChecked == false)
                {
                }
            }
        }

        #endregion
    }
}
