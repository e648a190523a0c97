/*
 * A check box with a volume slider in a popup that opens when the pointer hovers over the check
 * box. Placement depends on IsVertical. Leaving the check box starts a 200 ms one-shot timer that
 * closes the popup unless the pointer enters the popup first. Leaving the popup closes it at once.
 * The range and value properties read and write the slider directly. Slider changes and check
 * changes are re-raised as this control's own bubbling routed events, with the inner control as
 * Source.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WPFComponent.Common;
using System.Timers;
using WPFComponent.Common.LogHelper;

namespace WPFComponent.Playback
{
    /// <summary>
    /// VolumeCheckBox.xaml 的交互逻辑
    /// </summary>
    public partial class VolumeCheckBox : UserControl, IID
    {
        /// <summary>
        /// InternalCheckBox is the popup's placement target, so the popup is positioned relative to
        /// the check box.
        /// </summary>
        public VolumeCheckBox()
        {
            InitializeComponent();
            InitPopup();

            VolumePopup.PlacementTarget = InternalCheckBox;

            // With AutoReset off, each arming of the timer yields at most one close.
            _mouseLeaveTimer.Elapsed += new ElapsedEventHandler(_mouseLeaveTimer_Elapsed);
            _mouseLeaveTimer.AutoReset = false;
        }

        private void InitPopup()
        {
            // Default placement: the popup sits above the check box with no offset. IsVertical set
            // to false restores this.
            VolumePopup.Placement = PlacementMode.Top;
            VolumePopup.HorizontalOffset = 0;
            VolumePopup.VerticalOffset = 0;
        }

        #region 声明
        #region 属性
        public bool IsVertical
        {
            get
            {
                return _isVertical;
            }
            set
            {
                _isVertical = value;
                
                // Vertical mode switches to Relative placement with offsets of -24 and -36, so the
                // popup is shifted left and up from the check box's top-left corner.
                if (_isVertical)
                {
                    VolumePopup.Placement = PlacementMode.Relative;
                    VolumePopup.HorizontalOffset = -24;
                    VolumePopup.VerticalOffset = -36;
                }
                else
                {
                    InitPopup();
                }
            }
        }

        /// <summary>
        /// Identifier exposed through IID; it defaults to 0 until a caller assigns one.
        /// </summary>
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Maximum, Minimum and Value keep no state of their own and read and write InternalSlider.
        /// As a WPF RangeBase, the slider keeps Value within Minimum and Maximum.
        /// </summary>
        public double Maximum
        {
            get
            {
                return InternalSlider.Maximum;
            }
            set
            {
                
                InternalSlider.Maximum = value;
            }
        }

        public double Minimum
        {
            get
            {
                return InternalSlider.Minimum;
            }
            set
            {
                
                InternalSlider.Minimum = value;
            }
        }

        public double Value
        {
            get
            {
                return InternalSlider.Value;
            }
            set
            {
                InternalSlider.Value = value;
            }
        }

        public bool? IsChecked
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

        //音量
        public double Volume
        {
            // Volume and Value both read and write the same slider value, so setting one changes
            // the other.
            get
            {
                return InternalSlider.Value;
            }
            set
            {
                InternalSlider.Value = value;
            }
        }
        #endregion

        #region 路由事件

        /// <summary>
        /// Five bubbling events are registered here. ValueChanged carries old and new values; the
        /// others are raised with plain RoutedEventArgs.
        /// </summary>
        private static RoutedEvent MouseEnterPopupEvent =
        EventManager.RegisterRoutedEvent("MouseEnterPopup",
        RoutingStrategy.Bubble, typeof(RoutedEvent), typeof(VolumeCheckBox));


        private static RoutedEvent MouseLeavePopupEvent =
        EventManager.RegisterRoutedEvent("MouseLeavePopup",
        RoutingStrategy.Bubble, typeof(RoutedEvent), typeof(VolumeCheckBox));

        private static RoutedEvent ValueChangedEvent =
        EventManager.RegisterRoutedEvent("ValueChanged",
        RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<double>), typeof(VolumeCheckBox));

        private static RoutedEvent CheckedEvent =
        EventManager.RegisterRoutedEvent("Checked",
        RoutingStrategy.Bubble, typeof(RoutedEvent), typeof(VolumeCheckBox));

        private static RoutedEvent UncheckedEvent =
        EventManager.RegisterRoutedEvent("Unchecked",
        RoutingStrategy.Bubble, typeof(RoutedEvent), typeof(VolumeCheckBox));

        // CLR 事件单元格

        public event RoutedEventHandler MouseEnterPopup
        {
            add { AddHandler(VolumeCheckBox.MouseEnterPopupEvent, value); }
            remove { RemoveHandler(VolumeCheckBox.MouseEnterPopupEvent, value); }
        }


        // CLR 事件单元格
        public event RoutedEventHandler MouseLeavePopup
        {
            add { AddHandler(VolumeCheckBox.MouseLeavePopupEvent, value); }
            remove { RemoveHandler(VolumeCheckBox.MouseLeavePopupEvent, value); }
        }

        public event RoutedPropertyChangedEventHandler<double> ValueChanged
        {
            add { AddHandler(VolumeCheckBox.ValueChangedEvent, value); }
            remove { RemoveHandler(VolumeCheckBox.ValueChangedEvent, value); }
        }

        public event RoutedEventHandler Checked
        {
            add { AddHandler(VolumeCheckBox.CheckedEvent, value); }
            remove { RemoveHandler(VolumeCheckBox.CheckedEvent, value); }
        }

        public event RoutedEventHandler Unchecked
        {
            add { AddHandler(VolumeCheckBox.UncheckedEvent, value); }
            remove { RemoveHandler(VolumeCheckBox.UncheckedEvent, value); }
        }

        #endregion

        #endregion

        #region 成员
        private bool _isVertical = false;
        /// <summary>
        /// The field initializer can use MOUSELEAVE_DELTA, declared below, because it is a
        /// compile-time constant.
        /// </summary>
        private Timer _mouseLeaveTimer = new Timer(MOUSELEAVE_DELTA);

        private int _id = 0;

        /// <summary>
        /// Milliseconds the popup stays open after the pointer leaves the check box, giving time to
        /// move onto the popup.
        /// </summary>
        private const double MOUSELEAVE_DELTA = 200;
        #endregion
        #region 主程序

        private void _mouseLeaveTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Action action = null;
            try
            {
                // Disables the timer first so it is left disarmed after firing.
                _mouseLeaveTimer.Enabled = false;
                //主窗口操作
                Dispatcher.Invoke(action = () =>
                {
                    // Elapsed runs off the UI thread, so the popup is closed through
                    // Dispatcher.Invoke; any exception is written to the log.
                    VolumePopup.IsOpen = false;
                }
                );
            }
            catch (Exception ex)
            {
                Log.Error("_mouseLeaveTimer_Elapsed EXCEPTION: " + ex);
            }
        }

        private void RaiseMouseEnterPopupEvent()
        {
            RoutedEventArgs rea = new RoutedEventArgs();
            rea.RoutedEvent = VolumeCheckBox.MouseEnterPopupEvent;

            this.RaiseEvent(rea);
        }

        private void RaiseMouseLeavePopupEvent()
        {
            RoutedEventArgs rea = new RoutedEventArgs();
            rea.RoutedEvent = VolumeCheckBox.MouseLeavePopupEvent;

            this.RaiseEvent(rea);
        }
        #endregion

        private void InternalCheckBox_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering opens the popup at once, and the event is marked handled.
            VolumePopup.IsOpen = true;

            e.Handled = true;
        }

        private void InternalCheckBox_MouseLeave(object sender, MouseEventArgs e)
        {
            // Arms the close timer instead of closing at once, so the pointer can reach the popup;
            // VolumePopup_MouseEnter disarms it.
            _mouseLeaveTimer.Enabled = true;
        }

        private void VolumePopup_MouseEnter(object sender, MouseEventArgs e)
        {
            // Entering the popup cancels the pending close, so it stays open while the slider is
            // used.
            _mouseLeaveTimer.Enabled = false;

            RaiseMouseEnterPopupEvent();
        }

        private void VolumePopup_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the popup closes it at once and disarms any pending timer close, then
            // notifies listeners through MouseLeavePopup.
            _mouseLeaveTimer.Enabled = false;
            VolumePopup.IsOpen = false;
            RaiseMouseLeavePopupEvent();
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Copies the slider's old and new values into ValueChangedEvent, with the slider as
            // Source, so listeners see the change on this control.
            RoutedPropertyChangedEventArgs<double> rea = new RoutedPropertyChangedEventArgs<double>(e.OldValue, e.NewValue);
            rea.RoutedEvent = ValueChangedEvent;
            rea.Source = sender;

            RaiseEvent(rea);
        }

        private void InternalCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Re-raises the inner check as this control's CheckedEvent; the Unchecked handler
            // below does the same for UncheckedEvent.
            RoutedEventArgs rea = new RoutedEventArgs(CheckedEvent);
            rea.Source = sender;

            RaiseEvent(rea);
        }

        private void InternalCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs rea = new RoutedEventArgs(UncheckedEvent);
            rea.Source = sender;

            RaiseEvent(rea);
        }
    }
}
