/*
 * A WinForms tile for one monitoring point, with a name label on top, a state label below and two
 * picture boxes for preview and playback between them. Clicks anywhere on it are raised again as
 * OnClick with the tile as sender. After LoadBaseState binds the shared VideoCaps, device
 * callbacks post status text through ShowState, which shows it only when the callback's window is
 * one of this tile's own picture boxes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorriRa;
using TorriRa.BindClassDef;

namespace AppCamera
{
    /// <summary>
    /// 单个监控点的视频块：名称、预览窗口、回放窗口和播放状态
    /// </summary>
    public class CameraVideoControl : UserControl
    {
        #region 设计器
        private Label lblName;
        private Label lblState;
        public PictureBox pic;
        public PictureBox pic2;

        /// <summary>
        /// pic is added before pic2, so it lies in front of it; the labels, added last, dock first
        /// and take the top and bottom strips before the two boxes fill the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.lblState = new Label();
            this.pic = new PictureBox();
            this.pic2 = new PictureBox();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Dock = DockStyle.Top;
            this.lblName.Height = 18;
            this.lblName.Name = "lblName";
            // 
            // lblState
            // 
            this.lblState.Dock = DockStyle.Bottom;
            this.lblState.Height = 18;
            this.lblState.Name = "lblState";
            // 
            // pic: 预览窗口
            // 
            this.pic.BackColor = System.Drawing.Color.Black;
            this.pic.Dock = DockStyle.Fill;
            this.pic.Name = "pic";
            // 
            // pic2: 回放窗口，位于预览窗口之后
            // 
            this.pic2.BackColor = System.Drawing.Color.Black;
            this.pic2.Dock = DockStyle.Fill;
            this.pic2.Name = "pic2";
            // 
            // CameraVideoControl
            // 
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.pic);
            this.Controls.Add(this.pic2);
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.lblName);
            this.Name = "CameraVideoControl";
            this.ResumeLayout(false);
        }
        #endregion

        #region 变量定义
        public HKCamera m_Base;
        private VideoCaps m_VideoCaps;
        private IntPtr m_PreviewHandle = IntPtr.Zero;
        private IntPtr m_PlaybackHandle = IntPtr.Zero;
        #endregion

        #region 构造函数
        public CameraVideoControl(HKCamera camera, HKLogin login)
        {
            // Must run first, since the labels and the loop below use the controls it creates.
            InitializeComponent();
            m_Base = camera;
            lblName.Text = camera.cameraName;
            lblState.Text = "正在连接";

            // 点击任一部分均视为点击视频块
            foreach (Control c in this.Controls)
            {
                c.Click += new EventHandler(control_Click);
            }
            this.Click += new EventHandler(control_Click);
        }
        #endregion

        #region 鼠标事件
        public new event EventHandler OnClick;
        void control_Click(object sender, EventArgs e)
        {
            if (OnClick != null)
            {
                OnClick(this, e);
            }
        }
        #endregion

        #region 设备回调
        /// <summary>
        /// 绑定视频接口和本块的预览、回放窗口
        /// </summary>
        public void LoadBaseState(VideoCaps vc, IntPtr previewHandle, IntPtr playbackHandle)
        {
            // Until this runs m_VideoCaps is null, so ShowPlaybackState compares against
            // IntPtr.Zero and plan or segment text never shows.
            m_VideoCaps = vc;
            m_PreviewHandle = previewHandle;
            m_PlaybackHandle = playbackHandle;
        }

        // 所有视频块共用一个 VideoCaps，只处理本块窗口的消息
        public void play_Result(int iType, int iPlayHandle, IntPtr hWnd)
        {
            // A play handle of 0 or more counts as started, -1 as failed.
            ShowState(() => hWnd == pic.Handle, iPlayHandle > -1 ? "预览已开始" : "预览失败");
        }

        public void vc_VideoRecPlan(List<CommonDef> planList)
        {
            ShowPlaybackState(string.Format("录像计划：{0}", JoinNames(planList)));
        }

        public void vc_VideoRecSegment(List<CommonDef> planList)
        {
            ShowPlaybackState(string.Format("录像片段：{0}段 {1}", planList.Count, JoinNames(planList)));
        }

        // OnStop 在持有预览锁时触发，此处只读取选中窗口句柄后异步更新界面
        public void vc_OnStop(object sender, EventArgs e)
        {
            VideoCaps vc = sender as VideoCaps;
            IntPtr hWnd = (vc != null) ? vc.PSeledPreviewWndHandle : IntPtr.Zero;
            ShowState(() => hWnd == pic.Handle, "已停止");
        }

        // 录像计划和片段属于当前选中的回放窗口
        private void ShowPlaybackState(string text)
        {
            IntPtr hWnd = (m_VideoCaps != null) ? m_VideoCaps.PSeledPlaybackWndHandle : IntPtr.Zero;
            ShowState(() => hWnd == pic2.Handle, text);
        }

        private void ShowState(Func<bool> isMine, string text)
        {
            // BeginInvoke needs a window handle, so text sent before the tile is shown or after
            // disposal is dropped.
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            this.BeginInvoke(new MethodInvoker(delegate()
            {
                // Runs on the UI thread, where reading pic.Handle is allowed; hWnd was taken
                // earlier on the caller's thread.
                if (isMine())
                {
                    lblState.Text = text;
                }
            }));
        }

        private static string JoinNames(List<CommonDef> list)
        {
            List<string> names = new List<string>();
            foreach (CommonDef item in list)
            {
                names.Add(item.Name);
            }
            return string.Join("，", names.ToArray());
        }
        #endregion
    }
}
