/*
 * Wraps an inner toolbar named wrapToolbar and re-exposes it as a single playback toolbar that can
 * be shown, hidden, filled with buttons and check boxes, and sized. Most public methods forward to
 * wrapToolbar; SetCheckBoxValue and EnabledObject also update the local controls mapped to IDs 1
 * to 8. Clicks, check changes and volume changes from wrapToolbar are re-raised as this control's
 * own bubbling routed events. Mouse enter and leave, on the control or on wrapToolbar, share one
 * 300 ms one-shot timer. MouseLeaveControl is raised only when the pointer stays outside for that
 * long, while MouseEnterControl is raised at once.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using WPFComponent.Common;
using System.Timers;

namespace WPFComponent.Playback
{
    /// <summary>
    /// SingleToolbar.xaml 的交互逻辑
    /// </summary>
    public partial class SingleToolbar : UserControl
    {
        #region 构造

        /// <summary>
        /// The _waitTimer field initializer has already run before this body, so the timer exists
        /// and only needs configuring and wiring here.
        /// </summary>
        public SingleToolbar()
        {
            // The control is its own DataContext, set before InitializeComponent, so bindings in
            // the XAML resolve against this control's properties such as FixedWidth.
            this.DataContext = this;

            InitializeComponent();

            // The timer starts disabled and, with AutoReset off, fires once per enable. A mouse
            // leave arms it and a mouse enter disarms it.
            _waitTimer.Enabled = false;
            _waitTimer.Elapsed += new ElapsedEventHandler(_waitTimer_Elapsed);
            _waitTimer.AutoReset = false;

            // Subscribing to the inner toolbar's events lets every click, check change and volume
            // change surface as this control's own routed events.
            wrapToolbar.ButtonClicked += new RoutedEventHandler(wrapToolbar_ButtonClicked);
            wrapToolbar.CheckBoxChecked += new RoutedEventHandler(wrapToolbar_CheckBoxChecked);
            wrapToolbar.CheckBoxUnChecked += new RoutedEventHandler(wrapToolbar_CheckBoxUnChecked);
            wrapToolbar.VolumeValueChanged += new RoutedPropertyChangedEventHandler<double>(wrapToolbar_VolumeValueChanged);

        }

        /// <summary>
        /// Re-raises the inner volume change as VolumeValueChangedEvent and keeps the same old and
        /// new values, so a listener sees the full change, for example 0.3 to 0.5.
        /// </summary>
        void wrapToolbar_VolumeValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            RoutedPropertyChangedEventArgs<double> arg = new RoutedPropertyChangedEventArgs<double>(e.OldValue, e.NewValue, VolumeValueChangedEvent);
            // Source is set to the inner control that originally raised the event, so handlers of
            // this toolbar's event can tell which slider was moved.
            arg.Source = e.OriginalSource;
            RaiseEvent(arg);
        }

        void wrapToolbar_CheckBoxUnChecked(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs arg = new RoutedEventArgs(CheckBoxUncheckedEvent);
            arg.Source = e.OriginalSource;
            RaiseEvent(arg);
        }

        void wrapToolbar_CheckBoxChecked(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs arg = new RoutedEventArgs(CheckBoxCheckedEvent);
            arg.Source = e.OriginalSource;
            RaiseEvent(arg);
        }

        /// <summary>
        /// Re-raises with the clicked inner control as Source; the check box handlers above follow
        /// the same pattern for CheckBoxChecked and CheckBoxUnchecked.
        /// </summary>
        void wrapToolbar_ButtonClicked(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs arg = new RoutedEventArgs(ButtonClickedEvent);
            arg.Source = e.OriginalSource;
            RaiseEvent(arg);
        }

        //---------------------------------------------------------------
        public void AddButton(string caption)
        {
            wrapToolbar.AddButton(caption);
        }

        public void AddCheckBox(CheckBox3 checkBox)
        {
            wrapToolbar.AddCheckBox(checkBox);
        }

        public void AddButton(Button3 button)
        {
            wrapToolbar.AddButton(button);
        }

        public void AddButtonOneGraphic(int ID, string graphic, string toolTip)
        {
            wrapToolbar.AddButtonOneGraphic(ID, graphic, toolTip);
        }

        public void AddVolumeCheckBox(int ID, string toolTip)
        {
            wrapToolbar.AddVolumeCheckBox(ID, VOLUME);
        }

        public void AddVolumeCheckBox(int ID, string toolTip, double Maximum, double Minimum, double Value)
        {
            wrapToolbar.AddVolumeCheckBox(ID, VOLUME, Maximum, Minimum, Value);
        }


        /// <summary>
        /// Only records the state in _playState; nothing in this method changes the toolbar's
        /// appearance.
        /// </summary>
        public void SetToolbarState(PBTB_PLAY_STATE tbState)
        {
            _playState = tbState;
        }

        public void ShowControl()
        {
            wrapToolbar.ShowControl();
            this.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hiding also hides wrapToolbar. Visibility.Hidden keeps the control's layout space,
        /// unlike Collapsed.
        /// </summary>
        public void HideControl()
        {
            HideAllPart();
        }

        private void HideAllPart()
        {
            wrapToolbar.HideControl();
            this.Visibility = Visibility.Hidden;
        }

        public void SetMessageReceiver(IntPtr hWnd)
        {
            _hWnd = hWnd;
            wrapToolbar.SetMessageReceiver(hWnd); ;
        }

        /// <summary>
        /// Subtracts FixedWidth from the available width and lets wrapToolbar arrange its buttons
        /// in what is left.
        /// </summary>
        public void ArrangeButton(double width)
        {
            // With the default FixedWidth of 200 and a width of 500, remain is 300. A width below
            // FixedWidth gives a negative value that is passed on unchanged.
            double remain = width - FixedWidth;

            wrapToolbar.ArrangeButton(remain);
        }


        //20130515：增加设置布尔变量的CheckBox的相关功能++++++++++++++
        public void AddCheckBoxTwoGraphic(int ID, string checkedGraphic, string uncheckedGraphic,
            string checkedTooltip, string uncheckedTooltip, bool? isChecked)
        {
            wrapToolbar.AddCheckBoxTwoGraphic(ID, checkedGraphic, uncheckedGraphic,
            checkedTooltip, uncheckedTooltip, isChecked);
        }

        /// <summary>
        /// IDs 1 and 2 also update the local check boxes ckPlayback and ckPlay. Every ID, known
        /// locally or not, is forwarded to wrapToolbar.
        /// </summary>
        public void SetCheckBoxValue(int ID, bool? isChecked)
        {
            CheckBox3 ckBox = GetCheckBox(ID);
            if (ckBox != null)
            {
                ckBox.IsChecked = isChecked;
            }
            wrapToolbar.SetCheckBoxValue(ID, isChecked);
        }

        public void SetVolumeCheckBoxValue(int ID, bool? isChecked)
        {
            wrapToolbar.SetVolumeCheckBoxValue(ID, isChecked);
        }

        public void SetVolume(int ID, double Volume)
        {
            wrapToolbar.SetVolume(ID, Volume);
        }
        //--------------

        public void EnabledObject(int ID, bool isEnabled)
        {
            // A local control is updated only for IDs 1 to 8; the value is always forwarded to
            // wrapToolbar as well.
            Control con = GetControl(ID);
            if (con != null)
            {
                con.IsEnabled = isEnabled;
            }
            wrapToolbar.EnabledObject(ID, isEnabled);
        }

        /// <summary>
        /// Tries check boxes first, then buttons. For example, ID 5 finds no check box, then
        /// GetButton returns btnNextFrame; ID 9 returns null.
        /// </summary>
        private Control GetControl(int ID)
        {
            Control con = null;
            con = GetCheckBox(ID);
            if (con == null)
            {
                con = GetButton(ID);
            }
            return con;
        }

        /// <summary>
        /// Fixed map from ID to the named check boxes: 1 is ckPlayback and 2 is ckPlay. Any other
        /// ID yields null.
        /// </summary>
        private CheckBox3 GetCheckBox(int ID)
        {
            CheckBox3 ckBox = null;
            switch (ID)
            {
                case 1:
                    ckBox = ckPlayback;
                    break;
                case 2:
                    ckBox = ckPlay;
                    break;
            }
            return ckBox;
        }

        /// <summary>
        /// Fixed map from ID to the named buttons: 3 is btnStop, 4 btnPrevFrame, 5 btnNextFrame, 6
        /// btnSlow, 7 btnNormal and 8 btnFast. Any other ID yields null.
        /// </summary>
        private Button3 GetButton(int ID)
        {
            Button3 btn = null;
            switch (ID)
            {
                case 3:
                    btn = btnStop;
                    break;
                case 4:
                    btn = btnPrevFrame;
                    break;
                case 5:
                    btn = btnNextFrame;
                    break;
                case 6:
                    btn = btnSlow;
                    break;
                case 7:
                    btn = btnNormal;
                    break;
                case 8:
                    btn = btnFast;
                    break;
            }
            return btn;
        }

        #endregion

        #region 成员--------------------------------------------------------------
        private const double BUTTON_WIDTH = 24;
        private const double MORE_WIDTH = 48;
        /// <summary>
        /// Default value of the FixedWidth dependency property.
        /// </summary>
        private const double UIALL_WIDTH = 200;
        /// <summary>
        /// Delay in milliseconds between the pointer leaving the toolbar and MouseLeaveControl
        /// being raised.
        /// </summary>
        private const double WAITTIME = 300;
        private const string VOLUME = "音量";

        private IntPtr _hWnd = IntPtr.Zero; //消息接收者
        private List<Control> _dynControlList = new List<Control>(); //用于动态安装到控件条的控件
        private PBTB_PLAY_STATE _playState = new PBTB_PLAY_STATE(); //播放对象状态
        /// <summary>
        /// A System.Timers.Timer, so Elapsed runs off the UI thread and must marshal through the
        /// Dispatcher.
        /// </summary>
        private Timer _waitTimer = new Timer(WAITTIME); //延迟等待已消除工具条

        #endregion

        #region 声明

        #region 依赖属性

        /// <summary>
        /// 绑定分配完控件区后，剩余的宽度
        /// </summary>
        public double FixedWidth
        {
            get { return (double)GetValue(FixedWidthProperty); }
            set { SetValue(FixedWidthProperty, value); }
        }

        /// <summary>
        /// Registered with a default of UIALL_WIDTH, 200, which ArrangeButton subtracts from the
        /// width it is given.
        /// </summary>
        public static readonly DependencyProperty FixedWidthProperty =
            DependencyProperty.Register(
                "FixedWidth", typeof(double), typeof(SingleToolbar),
                new PropertyMetadata(UIALL_WIDTH));
        #endregion

        #region 路由事件

        /// <summary>
        /// All routed events of this control bubble, so a parent element can handle them without a
        /// direct reference to the toolbar.
        /// </summary>
        private static RoutedEvent MouseLeaveControlEvent =
        EventManager.RegisterRoutedEvent("MouseLeaveControl",
        RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SingleToolbar));

        // CLR事件包装
        /// <summary>
        /// 鼠标离开工具条
        /// </summary>
        public event RoutedEventHandler MouseLeaveControl
        {
            add
            {
                AddHandler(MouseLeaveControlEvent, value);
            }
            remove
            {
                RemoveHandler(MouseLeaveControlEvent, value);
            }
        }

        private static RoutedEvent MouseEnterControlEvent =
        EventManager.RegisterRoutedEvent("MouseEnterControl",
        RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SingleToolbar));

        // CLR事件包装
        /// <summary>
        /// 鼠标进入工具条
        /// </summary>
        public event RoutedEventHandler MouseEnterControl
        {
            add
            {
                AddHandler(MouseEnterControlEvent, value);
            }
            remove
            {
                RemoveHandler(MouseEnterControlEvent, value);
            }
        }

        //---------扩展-------------
        private static RoutedEvent ButtonClickedEvent =
            EventManager.RegisterRoutedEvent("ButtonClicked",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SingleToolbar));

        // CLR事件包装
        /// <summary>
        /// 按钮被点击
        /// </summary>
        public event RoutedEventHandler ButtonClicked
        {
            add
            {
                AddHandler(ButtonClickedEvent, value);
            }
            remove
            {
                RemoveHandler(ButtonClickedEvent, value);
            }
        }

        private static RoutedEvent CheckBoxCheckedEvent =
            EventManager.RegisterRoutedEvent("CheckBoxChecked",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SingleToolbar));

        // CLR事件包装
        /// <summary>
        /// 复选框被点击
        /// </summary>
        public event RoutedEventHandler CheckBoxChecked
        {
            add
            {
                AddHandler(CheckBoxCheckedEvent, value);
            }
            remove
            {
                RemoveHandler(CheckBoxCheckedEvent, value);
            }
        }

        private static RoutedEvent CheckBoxUncheckedEvent =
            EventManager.RegisterRoutedEvent("CheckBoxUnchecked",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SingleToolbar));
        // CLR事件包装
        /// <summary>
        /// 复选框被点击
        /// </summary>
        public event RoutedEventHandler CheckBoxUnchecked
        {
            add
            {
                AddHandler(CheckBoxUncheckedEvent, value);
            }
            remove
            {
                RemoveHandler(CheckBoxUncheckedEvent, value);
            }
        }

        private static RoutedEvent VolumeValueChangedEvent =
            EventManager.RegisterRoutedEvent("VolumeValueChanged",
            RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<double>), typeof(SingleToolbar));

        // CLR事件包装
        /// <summary>
        /// 音量值被改变
        /// </summary>
        public event RoutedPropertyChangedEventHandler<double> VolumeValueChanged
        {
            add
            {
                AddHandler(VolumeValueChangedEvent, value);
            }
            remove
            {
                RemoveHandler(VolumeValueChangedEvent, value);
            }
        }

        #endregion

        #endregion

        #region 主程序

        /// <summary>
        /// 当鼠标移出控件条时消除控件条
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uifAll_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving does not raise MouseLeaveControl directly. It arms the 300 ms timer, so
            // re-entering within that time cancels the leave.
            _waitTimer.Enabled = true;
        }


        /// <summary>
        /// 当鼠标进入控件条时阻止控件条消除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uifAll_MouseEnter(object sender, MouseEventArgs e)
        {
            // Disarms any pending leave, then raises MouseEnterControl without delay.
            _waitTimer.Enabled = false;
            RaiseMouseEnterControlEvent();
        }

        /// <summary>
        /// Event handler. Called by wrapToolbar for mouse enter events.
        /// </summary>
        /// <param name="sender">
        /// Source of the event.
        /// </param>
        /// <param name="e">
        /// Event arguments.
        /// </param>
        private void wrapToolbar_MouseEnterControl(object sender, RoutedEventArgs e)
        {
            // The pointer moved onto the inner toolbar, so a pending leave is cancelled; unlike
            // uifAll_MouseEnter, this raises no enter event.
            _waitTimer.Enabled = false;
        }

        /// <summary>
        /// Event handler. Called by wrapToolbar for mouse leave events.
        /// </summary>
        /// <param name="sender">
        /// Source of the event.
        /// </param>
        /// <param name="e">
        /// Event arguments.
        /// </param>
        private void wrapToolbar_MouseLeaveControl(object sender, RoutedEventArgs e)
        {
            // Leaving the inner toolbar arms the same shared timer, so the leave is reported only
            // after 300 ms outside both.
            _waitTimer.Enabled = true;
        }

        /// <summary>
        /// Event handler. Called by _waitTimer for timer elapsed events.
        /// </summary>
        /// <param name="sender">
        /// Source of the event.
        /// </param>
        /// <param name="e">
        /// Event arguments.
        /// </param>
        private void _waitTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed fires on a thread-pool thread, and RaiseEvent must run on the control's UI
            // thread, hence Dispatcher.Invoke.
            Action action = null;
            try
            {
                //主窗口操作
                Dispatcher.Invoke(action = () =>
                {
                    RoutedEventArgs rea = new RoutedEventArgs();
                    rea.RoutedEvent = MouseLeaveControlEvent;

                    this.RaiseEvent(rea);
                }
                );
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a fresh args object for MouseEnterControlEvent and raises it from this control,
        /// so it bubbles from here upward.
        /// </summary>
        private void RaiseMouseEnterControlEvent()
        {
            RoutedEventArgs rea = new RoutedEventArgs();
            rea.RoutedEvent = MouseEnterControlEvent;

            this.RaiseEvent(rea);
        }
        #endregion
    }
}
