/*
 * Shows split-layout buttons and, when a message receiver window handle has been set, sends that
 * window a message whose first parameter depends on which button was clicked. Until
 * SetMessageReceiver is called with a non-zero handle, clicks do nothing.
 */
using WPFComponent.Common;

namespace WPFComponent.Playback
{
    /// <summary>
    /// SplitBar.xaml 的交互逻辑
    /// </summary>
    public partial class SplitBar
    {
        #region 构造

        public SplitBar()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A zero handle means no receiver has been set, so the click is ignored.
            if (_hWnd != System.IntPtr.Zero)
            {
                System.Windows.Controls.Control button = sender as System.Windows.Controls.Control;
                // The sender is compared by reference to each named button. btn1X1, btn2X2, btn3X3
                // and btn4X4 pass 1, 2, 3 and 5 respectively as the first parameter; any other
                // sender sends nothing.
                if (button == btn1X1)
                {
                    Utility.Win32_SendMessage(_hWnd, (System.IntPtr)33774, (System.IntPtr)1, System.IntPtr.Zero);
                }
                else if (button == btn2X2)
                {
                    Utility.Win32_SendMessage(_hWnd, (System.IntPtr)33774, (System.IntPtr)2, System.IntPtr.Zero);
                }
                else if (button == btn3X3)
                {
                    Utility.Win32_SendMessage(_hWnd, (System.IntPtr)33774, (System.IntPtr)3, System.IntPtr.Zero);
                }
                else if (button == btn4X4)
                {
                    Utility.Win32_SendMessage(_hWnd, (System.IntPtr)33774, (System.IntPtr)5, System.IntPtr.Zero);
                }
            }
        }
        #endregion

        #region 成员
        /// <summary>
        /// Window handle that receives the layout messages; it stays zero until SetMessageReceiver
        /// is called.
        /// </summary>
        private System.IntPtr _hWnd = System.IntPtr.Zero;
        #endregion

        #region 功能
        public void SetMessageReceiver(System.IntPtr hWnd)
        {
            _hWnd = hWnd;
        }
        #endregion

        #region 依赖属性
        #endregion

        #region 路由事件

        #endregion
    }
}
