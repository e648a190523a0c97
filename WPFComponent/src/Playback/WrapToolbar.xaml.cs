/*
 * Builds a toolbar at run time in ControlPanel from image buttons, two-state check boxes, volume
 * check boxes and blank spacers, each forced to a 24 by 24 square. State setters find a control
 * again through the ID it carries. Every user action first posts a Win32 message to the window set
 * by SetMessageReceiver, if one is set, then raises a bubbling routed event from the toolbar with
 * the inner control as source. Volume popup enter and leave are relayed only as routed events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPFComponent.Common;

namespace WPFComponent.Playback
{
    /// <summary>
    /// 按图片名在运行时添加按钮、复选框和音量复选框的工具条。
    /// 按钮点击、复选框勾选和音量变化以路由事件发出，同时以 MessageID 的消息发给消息接收者（wParam 为控件 ID）
    /// </summary>
    public partial class WrapToolbar : UserControl
    {
        #region 构造

        /// <summary>
        /// InitializeComponent creates ControlPanel, so the Add methods work only after
        /// construction.
        /// </summary>
        public WrapToolbar()
        {
            InitializeComponent();
        }

        #endregion

        #region 添加控件

        /// <summary>
        /// No ID is set here, so the button keeps whatever ID Button3 starts with, and that is the
        /// ID the posted message carries.
        /// </summary>
        public void AddButton(string caption)
        {
            Button3 button = new Button3();
            button.ButtonContent = caption;
            AddButton(button);
        }

        /// <summary>
        /// Clicked is hooked before adding, so buttons from every overload end up in
        /// Button_Clicked.
        /// </summary>
        public void AddButton(Button3 button)
        {
            button.Clicked += new RoutedEventHandler(Button_Clicked);
            AddControl(button);
        }

        /// <summary>
        /// Listens to Click only, so a change made through SetCheckBoxValue raises nothing here;
        /// volume boxes subscribe to Checked and Unchecked instead.
        /// </summary>
        public void AddCheckBox(CheckBox3 checkBox)
        {
            checkBox.Click += new RoutedEventHandler(CheckBox_Click);
            AddControl(checkBox);
        }

        /// <summary>
        /// If LoadPng fails, the four state images stay unset but the button is still added with
        /// its ID and tooltip.
        /// </summary>
        public void AddButtonOneGraphic(int ID, string graphic, string toolTip)
        {
            Button3 button = new Button3();
            button.ID = ID;
            button.ToolTip = toolTip;
            PNGLoader png = new PNGLoader();
            if (png.LoadPng(graphic))
            {
                button.NormalGraphic = png.GetStateImg(ImageState.Normal);
                button.HotGraphic = png.GetStateImg(ImageState.Hot);
                button.PressedGraphic = png.GetStateImg(ImageState.Pressed);
                button.DisabledGraphic = png.GetStateImg(ImageState.Disabled);
            }
            AddButton(button);
        }

        public void AddCheckBoxTwoGraphic(int ID, string checkedGraphic, string uncheckedGraphic,
            string checkedTooltip, string uncheckedTooltip, bool? isChecked)
        {
            CheckBox3 checkBox = new CheckBox3();
            checkBox.ID = ID;
            // Nullable, so a null value is passed through as the indeterminate state.
            checkBox.IsChecked = isChecked;
            checkBox.CheckedTooltip = checkedTooltip;
            checkBox.UncheckedTooltip = uncheckedTooltip;
            PNGLoader png = new PNGLoader();
            if (png.LoadPng(checkedGraphic))
            {
                checkBox.CheckedNormalGraphic = png.GetStateImg(ImageState.Normal);
                checkBox.CheckedHotGraphic = png.GetStateImg(ImageState.Hot);
                checkBox.CheckedPressedGraphic = png.GetStateImg(ImageState.Pressed);
                checkBox.CheckedDisabledGraphic = png.GetStateImg(ImageState.Disabled);
            }
            // A fresh loader for the second file, so the unchecked images come only from that
            // file.
            png = new PNGLoader();
            if (png.LoadPng(uncheckedGraphic))
            {
                checkBox.UncheckedNormalGraphic = png.GetStateImg(ImageState.Normal);
                checkBox.UncheckedHotGraphic = png.GetStateImg(ImageState.Hot);
                checkBox.UncheckedPressedGraphic = png.GetStateImg(ImageState.Pressed);
                checkBox.UncheckedDisabledGraphic = png.GetStateImg(ImageState.Disabled);
            }
            AddCheckBox(checkBox);
        }

        /// <summary>
        /// Leaves Maximum, Minimum and Value at VolumeCheckBox's own defaults.
        /// </summary>
        public void AddVolumeCheckBox(int ID, string toolTip)
        {
            NewVolumeCheckBox(ID, toolTip);
        }

        public void AddVolumeCheckBox(int ID, string toolTip, double Maximum, double Minimum, double Value)
        {
            // Set after NewVolumeCheckBox has hooked ValueChanged, so assigning a different Value
            // here already posts a slider message and raises VolumeValueChanged.
            VolumeCheckBox volume = NewVolumeCheckBox(ID, toolTip);
            volume.Maximum = Maximum;
            volume.Minimum = Minimum;
            volume.Value = Value;
        }

        private VolumeCheckBox NewVolumeCheckBox(int ID, string toolTip)
        {
            VolumeCheckBox volume = new VolumeCheckBox();
            volume.ID = ID;
            volume.ToolTip = toolTip;
            // Both feed RaiseCheckEvent with a fixed flag, so the message sent depends on which
            // event fired, not on reading IsChecked.
            volume.Checked += new RoutedEventHandler(VolumeCheckBox_Checked);
            volume.Unchecked += new RoutedEventHandler(VolumeCheckBox_Unchecked);
            volume.ValueChanged += new RoutedPropertyChangedEventHandler<double>(VolumeCheckBox_ValueChanged);
            volume.MouseEnterPopup += new RoutedEventHandler(VolumeCheckBox_MouseEnterPopup);
            volume.MouseLeavePopup += new RoutedEventHandler(VolumeCheckBox_MouseLeavePopup);
            AddControl(volume);
            return volume;
        }

        /// <summary>
        /// 占一个按钮宽度的空位
        /// </summary>
        public void AddPlaceHolder()
        {
            // A plain Border is no IID, so FindControl skips it; sized like a button so the wrap
            // layout keeps the same spacing.
            ControlPanel.Children.Add(new Border() { Width = BUTTON_WIDTH, Height = BUTTON_WIDTH });
        }

        private void AddControl(Control control)
        {
            // Overrides any size the caller set before adding.
            control.Width = BUTTON_WIDTH;
            control.Height = BUTTON_WIDTH;
            ControlPanel.Children.Add(control);
        }

        #endregion

        #region 显示和布局

        public void ShowControl()
        {
            this.Visibility = Visibility.Visible;
        }

        public void HideControl()
        {
            // Hidden, not Collapsed, so the toolbar keeps its layout space while invisible.
            this.Visibility = Visibility.Hidden;
        }

        public void SetMessageReceiver(IntPtr hWnd)
        {
            // IntPtr.Zero turns message posting off; routed events are raised either way.
            _hWnd = hWnd;
        }

        /// <summary>
        /// 按给定宽度排列，放不下的控件换行
        /// </summary>
        public void ArrangeButton(double width)
        {
            // Negative widths are clamped to 0, since WPF rejects a negative Width; NaN passes
            // Math.Max as NaN and leaves the width automatic. E.g. width 100 fits four 24-wide
            // controls (96) per row and wraps the fifth.
            ControlPanel.Width = Math.Max(0, width);
        }

        #endregion

        #region 控件状态

        public void SetCheckBoxValue(int ID, bool? isChecked)
        {
            // The as cast yields null both when no control has this ID and when it has another
            // type, so either case is silently ignored.
            CheckBox3 checkBox = FindControl(ID) as CheckBox3;
            if (checkBox != null)
            {
                checkBox.IsChecked = isChecked;
            }
        }

        public void SetVolumeCheckBoxValue(int ID, bool? isChecked)
        {
            VolumeCheckBox volume = FindControl(ID) as VolumeCheckBox;
            if (volume != null)
            {
                volume.IsChecked = isChecked;
            }
        }

        public void SetVolume(int ID, double Volume)
        {
            VolumeCheckBox volume = FindControl(ID) as VolumeCheckBox;
            if (volume != null)
            {
                volume.Volume = Volume;
            }
        }

        public void EnabledObject(int ID, bool isEnabled)
        {
            // Any IID child that is a UIElement qualifies, so this enables or disables buttons,
            // check boxes and volume boxes alike.
            UIElement control = FindControl(ID) as UIElement;
            if (control != null)
            {
                control.IsEnabled = isEnabled;
            }
        }

        /// <summary>
        /// Scans in the order controls were added and returns the first match, so with duplicate
        /// IDs only the earliest control is reachable; returns null when none matches.
        /// </summary>
        private IID FindControl(int ID)
        {
            foreach (UIElement child in ControlPanel.Children)
            {
                IID item = child as IID;
                if (item != null && item.ID == ID)
                {
                    return item;
                }
            }
            return null;
        }

        #endregion

        #region 控件事件

        private void Button_Clicked(object sender, RoutedEventArgs e)
        {
            // Message first, then routed event; lParam is 0 because a click has no value.
            PostToReceiver(MessageID.WM_WPF_CLICK, sender, 0);
            RaiseEvent(new RoutedEventArgs(ButtonClickedEvent, sender));
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Null (indeterminate) counts as unchecked, since only == true maps to the check
            // message.
            CheckBox3 checkBox = sender as CheckBox3;
            RaiseCheckEvent(sender, checkBox.IsChecked == true);
        }

        private void VolumeCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            RaiseCheckEvent(sender, true);
        }

        private void VolumeCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            RaiseCheckEvent(sender, false);
        }

        private void RaiseCheckEvent(object sender, bool isChecked)
        {
            // The message and the routed event come from the same flag, so they always agree.
            PostToReceiver(isChecked ? MessageID.WM_WPF_CHECK : MessageID.WM_WPF_UNCHECK, sender, 0);
            RaiseEvent(new RoutedEventArgs(isChecked ? CheckBoxCheckedEvent : CheckBoxUnCheckedEvent, sender));
        }

        private void VolumeCheckBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            VolumeCheckBox volume = sender as VolumeCheckBox;
            // The new value is cast to int for lParam, truncating e.g. 37.8 to 37; the routed
            // event keeps the exact doubles.
            PostToReceiver(MessageID.WM_WPF_SLIDERVAL_CHANGE, volume, (int)e.NewValue);
            RoutedPropertyChangedEventArgs<double> arg = new RoutedPropertyChangedEventArgs<double>(e.OldValue, e.NewValue, VolumeValueChangedEvent);
            // Setting Source lets handlers tell which volume box changed; left unset, RaiseEvent
            // would report the toolbar itself.
            arg.Source = volume;
            RaiseEvent(arg);
        }

        private void VolumeCheckBox_MouseEnterPopup(object sender, RoutedEventArgs e)
        {
            // Re-raised only as a routed event; no Win32 message is posted for popup enter or
            // leave.
            RaiseEvent(new RoutedEventArgs(MouseEnterControlEvent, sender));
        }

        private void VolumeCheckBox_MouseLeavePopup(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(MouseLeaveControlEvent, sender));
        }

        private void PostToReceiver(MessageID msg, object sender, int lParam)
        {
            // Posts only when a receiver is set and the sender carries an ID.
            IID control = sender as IID;
            if (_hWnd != IntPtr.Zero && control != null)
            {
                // The MessageID value becomes the message number and the control's ID the wParam.
                Utility.Win32_PostMessage(_hWnd, (IntPtr)msg, (IntPtr)control.ID, (IntPtr)lParam);
            }
        }

        #endregion

        #region 成员

        /// <summary>
        /// Side length shared by every control and spacer.
        /// </summary>
        private const double BUTTON_WIDTH = 24;

        private IntPtr _hWnd = IntPtr.Zero; //消息接收者

        #endregion

        #region 路由事件

        /// <summary>
        /// Registered once per type with Bubble routing, so the toolbar's ancestors can handle
        /// these; the fields are private, so outside code subscribes through the events below.
        /// </summary>
        private static readonly RoutedEvent MouseEnterControlEvent = EventManager.RegisterRoutedEvent("MouseEnterControl",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WrapToolbar));
        private static readonly RoutedEvent MouseLeaveControlEvent = EventManager.RegisterRoutedEvent("MouseLeaveControl",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WrapToolbar));
        private static readonly RoutedEvent ButtonClickedEvent = EventManager.RegisterRoutedEvent("ButtonClicked",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WrapToolbar));
        private static readonly RoutedEvent CheckBoxCheckedEvent = EventManager.RegisterRoutedEvent("CheckBoxChecked",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WrapToolbar));
        private static readonly RoutedEvent CheckBoxUnCheckedEvent = EventManager.RegisterRoutedEvent("CheckBoxUnChecked",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WrapToolbar));
        private static readonly RoutedEvent VolumeValueChangedEvent = EventManager.RegisterRoutedEvent("VolumeValueChanged",
            RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<double>), typeof(WrapToolbar));

        /// <summary>
        /// Forwards to AddHandler and RemoveHandler, so subscribers get the routed args with Source
        /// set to the inner control.
        /// </summary>
        public event RoutedEventHandler MouseEnterControl
        {
            add { AddHandler(MouseEnterControlEvent, value); }
            remove { RemoveHandler(MouseEnterControlEvent, value); }
        }

        public event RoutedEventHandler MouseLeaveControl
        {
            add { AddHandler(MouseLeaveControlEvent, value); }
            remove { RemoveHandler(MouseLeaveControlEvent, value); }
        }

        public event RoutedEventHandler ButtonClicked
        {
            add { AddHandler(ButtonClickedEvent, value); }
            remove { RemoveHandler(ButtonClickedEvent, value); }
        }

        public event RoutedEventHandler CheckBoxChecked
        {
            add { AddHandler(CheckBoxCheckedEvent, value); }
            remove { RemoveHandler(CheckBoxCheckedEvent, value); }
        }

        public event RoutedEventHandler CheckBoxUnChecked
        {
            add { AddHandler(CheckBoxUnCheckedEvent, value); }
            remove { RemoveHandler(CheckBoxUnCheckedEvent, value); }
        }

        /// <summary>
        /// Typed to match the args built in VolumeCheckBox_ValueChanged; AddHandler accepts only
        /// handlers of the type given at registration.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<double> VolumeValueChanged
        {
            add { AddHandler(VolumeValueChangedEvent, value); }
            remove { RemoveHandler(VolumeValueChangedEvent, value); }
        }

        #endregion
    }
}
