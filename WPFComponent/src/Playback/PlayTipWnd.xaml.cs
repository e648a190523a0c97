/*
 * Shows a tip text with optional replay and close buttons, driven by three private dependency
 * properties that the public setters write. Text starts as a fixed default message and both
 * buttons start collapsed, so a caller must pass Visibility.Visible to ShowReplayButton or
 * ShowCloseButton to show them. Each button click hands the handle from SetMessageReceiver and one
 * of two fixed message numbers, with zero for the other two arguments, to
 * Utility.Win32_PostMessage. Before SetMessageReceiver is called, that handle is IntPtr.Zero.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WPFComponent.Common;

namespace WPFComponent.Playback
{
    /// <summary>
    /// Interaction logic for PlayTipWnd.xaml
    /// </summary>
    public partial class PlayTipWnd : UserControl
    {
        //
        // 成员 Field
        //
        #region 成员 Field
        IntPtr                          _hWnd       = IntPtr.Zero;
        #endregion

        //
        // 公共 Public
        //
        #region 公共 Public
        public PlayTipWnd()
        {
            InitializeComponent();
        }

        public void SetText(String text)
        {
            Text = text;
        }

        public void ShowReplayButton(Visibility visibility)
        {
            ReplayButtonVisibility = visibility;
        }

        public void ShowCloseButton(Visibility visibility)
        {
            CloseButtonVisibility = visibility;
        }

        public void SetMessageReceiver(IntPtr hWnd)
        {
            _hWnd = hWnd;
        }
        #endregion

        #region 依赖属性 Property

        /// <summary>
        /// Registered with a default so the control shows text even if SetText is never called.
        /// </summary>
        private static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(String), typeof(PlayTipWnd), 
                    new PropertyMetadata("监控点01：查询成功，但无录像文件"));

        private static readonly DependencyProperty ReplayButtonVisibilityProperty =
            DependencyProperty.Register("ReplayButtonVisibility", typeof(Visibility), typeof(PlayTipWnd), 
                    new PropertyMetadata(Visibility.Collapsed));

        private static readonly DependencyProperty CloseButtonVisibilityProperty =
            DependencyProperty.Register("CloseButtonVisibility", typeof(Visibility), typeof(PlayTipWnd), 
                    new PropertyMetadata(Visibility.Collapsed));

        #endregion

        /// <summary>
        /// These are private CLR wrappers, so outside code changes the values only through SetText
        /// and the two Show methods.
        /// </summary>
        private String Text
        {
            get { return (String)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private Visibility ReplayButtonVisibility
        {
            get { return (Visibility)GetValue(ReplayButtonVisibilityProperty); }
            set { SetValue(ReplayButtonVisibilityProperty, value); }
        }

        private Visibility CloseButtonVisibility
        {
            get { return (Visibility)GetValue(CloseButtonVisibilityProperty); }
            set { SetValue(CloseButtonVisibilityProperty, value); }
        }

        //
        // UI事件
        //
        #region UI事件 Message event    

        /// <summary>
        /// 重连按钮事件
        /// </summary>
        private void Replay_Click(object sender, RoutedEventArgs e)
        {
            // Sends on every click, repeated ones included; the handler does not hide the button
            // or change any state itself.
            Utility.Win32_PostMessage(_hWnd, WM_SUB_REPLAY, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// 关闭按钮事件
        /// </summary>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Utility.Win32_PostMessage(_hWnd, WM_SUB_CLOSE, IntPtr.Zero, IntPtr.Zero);
        }
        #endregion

        #region 成员 Field

        /// <summary>
        /// Shared by every instance; each click passes one of these as the second argument.
        /// </summary>
        private static IntPtr WM_SUB_REPLAY = (IntPtr)11024;
        private static IntPtr WM_SUB_CLOSE  = (IntPtr)11025;

        #endregion
    }
}
