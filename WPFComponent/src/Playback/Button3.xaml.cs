/*
 * A reusable WPF button control that lets the host supply separate brushes for the normal, hot,
 * pressed and disabled looks of both a background image and a graphic, plus arbitrary content. It
 * also has a flag that switches between two inner elements, NormalButton and RightButton, by
 * toggling their Visibility. A click on the inner button is re-raised as the bubbling Clicked
 * routed event owned by this control. The control also carries a plain integer ID for the IID
 * contract.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFComponent.Playback
{
    /// <summary>
    /// Interaction logic for Button3.xaml
    /// </summary>
    public partial class Button3 : UserControl, WPFComponent.Common.IID
    {
        public Button3()
        {
            InitializeComponent();
        }

        #region property
        /// <summary>
        /// The four Image properties hold one brush per visual state (normal, hot, pressed,
        /// disabled). None has metadata or a callback, so each defaults to null and a change only
        /// reaches the display through whatever binds to it.
        /// </summary>
        public static readonly DependencyProperty NormalImageProperty = DependencyProperty.Register("NormalImage", typeof(System.Windows.Media.ImageBrush), typeof(Button3));
        public static readonly DependencyProperty HotImageProperty = DependencyProperty.Register("HotImage", typeof(System.Windows.Media.ImageBrush), typeof(Button3));
        public static readonly DependencyProperty PressedImageProperty = DependencyProperty.Register("PressedImage", typeof(System.Windows.Media.ImageBrush), typeof(Button3));
        public static readonly DependencyProperty DisabledImageProperty = DependencyProperty.Register("DisabledImage", typeof(System.Windows.Media.ImageBrush), typeof(Button3));

        /// <summary>
        /// The Graphic properties give a second set of four per-state brushes, separate from the
        /// Image set, with the same null default and no change callback.
        /// </summary>
        public static readonly DependencyProperty NormalGraphicProperty = DependencyProperty.Register("NormalGraphic", typeof(System.Windows.Media.ImageBrush), typeof(Button3));
        public static readonly DependencyProperty HotGraphicProperty = DependencyProperty.Register("HotGraphic", typeof(System.Windows.Media.ImageBrush), typeof(Button3));
        public static readonly DependencyProperty PressedGraphicProperty = DependencyProperty.Register("PressedGraphic", typeof(System.Windows.Media.ImageBrush), typeof(Button3));
        public static readonly DependencyProperty DisabledGraphicProperty = DependencyProperty.Register("DisabledGraphic", typeof(System.Windows.Media.ImageBrush), typeof(Button3));

        /// <summary>
        /// Typed as object so any content, such as a string or another element, can be placed in
        /// the button.
        /// </summary>
        public static readonly DependencyProperty ButtonContentProperty = DependencyProperty.Register("ButtonContent", typeof(object), typeof(Button3));

        /// <summary>
        /// Defaults to false, and the callback runs only when the value actually changes. So a
        /// control that never sets it to true never runs the callback, and both elements keep the
        /// Visibility they start with.
        /// </summary>
        public static readonly DependencyProperty IsGraphicRightProperty = DependencyProperty.Register("IsGraphicRight", typeof(bool), typeof(Button3),
            new PropertyMetadata(false, new PropertyChangedCallback(OnIsGraphicRightChanged)));
        #endregion

        #region wrapper
        public System.Windows.Media.ImageBrush NormalImage
        {
            get { return (System.Windows.Media.ImageBrush)GetValue(NormalImageProperty); }
            set { SetValue(NormalImageProperty, value); }
        }

        public System.Windows.Media.ImageBrush HotImage
        {
            get { return (System.Windows.Media.ImageBrush)GetValue(HotImageProperty); }
            set { SetValue(HotImageProperty, value); }
        }

        public System.Windows.Media.ImageBrush PressedImage
        {
            get { return (System.Windows.Media.ImageBrush)GetValue(PressedImageProperty); }
            set { SetValue(PressedImageProperty, value); }
        }

        public System.Windows.Media.ImageBrush DisabledImage
        {
            get { return (System.Windows.Media.ImageBrush)GetValue(DisabledImageProperty); }
            set { SetValue(DisabledImageProperty, value); }
        }



        public System.Windows.Media.ImageBrush NormalGraphic
        {
            get { return (System.Windows.Media.ImageBrush)GetValue(NormalGraphicProperty); }
            set { SetValue(NormalGraphicProperty, value); }
        }

        public System.Windows.Media.ImageBrush HotGraphic
        {
            get { return (System.Windows.Media.ImageBrush)GetValue(HotGraphicProperty); }
            set { SetValue(HotGraphicProperty, value); }
        }

        public System.Windows.Media.ImageBrush PressedGraphic
        {
            get { return (System.Windows.Media.ImageBrush)GetValue(PressedGraphicProperty); }
            set { SetValue(PressedGraphicProperty, value); }
        }

        public System.Windows.Media.ImageBrush DisabledGraphic
        {
            get { return (System.Windows.Media.ImageBrush)GetValue(DisabledGraphicProperty); }
            set { SetValue(DisabledGraphicProperty, value); }
        }



        public object ButtonContent
        {
            get { return GetValue(ButtonContentProperty); }
            set { SetValue(ButtonContentProperty, value); }
        }

        public bool IsGraphicRight
        {
            get { return (bool)GetValue(IsGraphicRightProperty); }
            set { SetValue(IsGraphicRightProperty, value); } 
        }

        /// <summary>
        /// Shows exactly one of the two inner elements. The other gets Visibility.Hidden, not
        /// Collapsed, so it still takes up layout space and the button's size stays the same when
        /// the flag flips.
        /// </summary>
        private static void OnIsGraphicRightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast with a null check makes the callback a no-op for any other
            // DependencyObject type.
            WPFComponent.Playback.Button3 obj = d as Button3;
            if (obj != null)
            {
                bool isGraphicRight = (bool)e.NewValue;
                if (isGraphicRight)
                {
                    obj.NormalButton.Visibility = Visibility.Hidden;
                    obj.RightButton.Visibility = Visibility.Visible;
                }
                else
                {
                    obj.NormalButton.Visibility = Visibility.Visible;
                    obj.RightButton.Visibility = Visibility.Hidden;
                }
            }
        }
        #endregion

        #region id
        /// <summary>
        /// Starts at 0, and nothing here assigns or checks it, so two controls both keep 0 unless
        /// the host sets distinct values.
        /// </summary>
        private int id = 0;//增加ID属性，方便UI Manager管理
        public int ID
        {
            set { id = value; }
            get { return id; }
        }
        #endregion

        #region event
        /// <summary>
        /// Registered once per type and owned by Button3, so handlers attach to this control rather
        /// than to the inner button. Bubble routing lets an ancestor catch it too.
        /// </summary>
        private static RoutedEvent ClickedEvent = EventManager.RegisterRoutedEvent("Clicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Button3));

        public event RoutedEventHandler Clicked
        {
            add { AddHandler(ClickedEvent, value); }
            remove { RemoveHandler(ClickedEvent, value); }
        }

        /// <summary>
        /// The inner event's e.Handled is never set, so the inner click keeps bubbling alongside
        /// the new Clicked event. A parent listening for both would see two notifications for one
        /// press.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Create event instance.
            RoutedEventArgs args = new RoutedEventArgs();
            // Set event routed.
            args.RoutedEvent = Button3.ClickedEvent;
            // Raise event.
            this.RaiseEvent(args);
        }
        #endregion
    }
}
