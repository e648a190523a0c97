/*
 * Draws a button from one sprite image. Setting CustomBackground slices it into four 24x24 brushes
 * stacked vertically, for normal, hover, pressed and disabled. Mouse handlers on the inner button
 * set two flags that UpdateBackground turns into the current brush in the private GridBackground
 * property. Disabled wins over pressed, pressed over hover, and normal is used otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Input;

namespace WPFComponent.Playback
{
    /// <summary>
    /// Button2.xaml 的交互逻辑
    /// </summary>
    public partial class Button2 : UserControl
    {
        public static readonly DependencyProperty CustomBackgroundProperty =
            DependencyProperty.Register("CustomBackground", typeof(ImageSource), typeof(Button2), new PropertyMetadata(null, OnCustomBackgroundChanged));
        /// <summary>
        /// Registered privately so only this class sets it. It holds whichever of the four brushes
        /// is current.
        /// </summary>
        private static readonly DependencyProperty GridBackgroundProperty =
            DependencyProperty.Register("GridBackground", typeof(TileBrush), typeof(Button2), new PropertyMetadata(null));

        public ImageSource CustomBackground
        {
            get { return (ImageSource)GetValue(CustomBackgroundProperty); }
            set { SetValue(CustomBackgroundProperty, value); }
        }
        TileBrush _normalBrush = null;
        TileBrush _hoverBrush = null;
        TileBrush _pressedBrush = null;
        TileBrush _disabledBrush = null;

        private static void OnCustomBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Button2)
            {
                Button2 buttonCtrl = d as Button2;

                // An absolute Viewbox picks a pixel region of the source, so the four states come
                // from 24x24 cells whose tops sit at y 0, 24, 48 and 72.
                var img = new ImageBrush(buttonCtrl.CustomBackground);
                img.ViewboxUnits = BrushMappingMode.Absolute;
                img.Viewbox = new Rect(0, 0, 24, 24);
                buttonCtrl._normalBrush = img;

                img = new ImageBrush(buttonCtrl.CustomBackground);
                img.ViewboxUnits = BrushMappingMode.Absolute;
                img.Viewbox = new Rect(0, 24, 24, 24);
                buttonCtrl._hoverBrush = img;

                img = new ImageBrush(buttonCtrl.CustomBackground);
                img.ViewboxUnits = BrushMappingMode.Absolute;
                img.Viewbox = new Rect(0, 48, 24, 24);
                buttonCtrl._pressedBrush = img;

                img = new ImageBrush(buttonCtrl.CustomBackground);
                img.ViewboxUnits = BrushMappingMode.Absolute;
                img.Viewbox = new Rect(0, 72, 24, 24);
                buttonCtrl._disabledBrush = img;

                // Applies the new slices at once, so replacing the image changes the current look,
                // not only the next state change.
                buttonCtrl.UpdateBackground();
            }
        }

        bool _isPressed = false;
        bool _isHover = false;

        private void UpdateBackground()
        {
            // Normal is the fallback when the button is enabled and neither flag is set. Before
            // CustomBackground is set, all four brushes are null and so is the result.
            GridBackground = _normalBrush;
            if (this.IsEnabled)
            {
                if (_isPressed)
                {
                    GridBackground = _pressedBrush;
                }
                else if (_isHover)
                {
                    GridBackground = _hoverBrush;
                }
            }
            else
            {
                GridBackground = _disabledBrush;
            }
        }

        public Button2()
        {
            InitializeComponent();
        }

        private void InternalButton_MouseEnter(object sender, MouseEventArgs e)
        {
            // Enter and leave are ignored while the button is held, so dragging out and back keeps
            // the pressed look.
            if (_isPressed == false)
            {
                _isHover = true;
                UpdateBackground();
            }
        }

        private void InternalButton_MouseLeave(object sender, MouseEventArgs e)
        {
            if (_isPressed == false)
            {
                _isHover = false;
                UpdateBackground();
            }
        }

        private void InternalButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _isPressed = true;
            UpdateBackground();
        }

        private void InternalButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only the flag is cleared here. The visible brush is refreshed by the Click handler
            // after a completed click, or by the next enter, leave or press.
            _isPressed = false;
        }

        private void InternalButton_Click(object sender, RoutedEventArgs e)
        {
            UpdateBackground();
        }

        private TileBrush GridBackground
        {
            get { return (TileBrush)GetValue(GridBackgroundProperty); }
            set { SetValue(GridBackgroundProperty, value); }
        }
    }
}
