/*
 * Shows several camera views in a scrolling flow panel and connects them to one video device.
 * Settings come from the first command-line argument, which is rewritten into JSON and mapped onto
 * HKLogin. Load builds one CameraVideoControl per camera, then starts a worker thread. That thread
 * collects each control's window handles on the UI thread, creates a single TorriRa.VideoCaps,
 * subscribes every control to its events, logs in and starts a view per control. Resizing
 * recomputes the tile size, and closing disposes the device object and ends the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
namespace AppCamera
{
    public class Form1 : Form
    {
        #region 设计器
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(779, 510);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(779, 510);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IsMdiContainer = true;
            this.Name = "Form1";
            this.Text = "查看监控";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.ResumeLayout(false);
        }
        #endregion

        #region 变量定义
        /// <summary>
        /// Stays null until LoginBase creates it on the worker thread, so the close handler checks
        /// it before disposing.
        /// </summary>
        TorriRa.VideoCaps vc = null;
        HKLogin cameraParam = new HKLogin();
        private string[] recArgs = null;
        private bool m_AutoSize = true;
        /// <summary>
        /// Tile size given to every camera control; GetSize recalculates it before controls are
        /// built and on each resize.
        /// </summary>
        private Size m_VidoControlSize = new Size();
        #endregion

        #region 构造函数
        public Form1()
        {
            InitializeComponent();
        }
        public Form1(string[] args)
        {
            InitializeComponent();
            if (args.Length > 0)
            {
                this.recArgs = args;
            }
        }
        #endregion

        #region 属性
        
        /// <summary>
        /// When false, GetSize keeps the size the caller set in VidoControlSize, but a
        /// single-camera layout still overrides it.
        /// </summary>
        public bool FAutoSize
        {
            get { return m_AutoSize; }
            set { m_AutoSize = value; }
        }

        public Size VidoControlSize
        {
            get { return m_VidoControlSize; }
            set { m_VidoControlSize = value; }
        }
        #endregion

        #region 控件加载
        private void Form1_Load(object sender, EventArgs e)
        { 
            if (recArgs != null && recArgs.Length > 0)
            {
                // Without arguments the empty HKLogin from the field initializer is used, and its
                // hkCamera list must not be null for LoadControl to work.
                cameraParam = LitJson.JsonMapper.ToObject<HKLogin>(StrFormatting(recArgs[0]));
                // Every JSON value comes out as a string after StrFormatting, so numbers are
                // converted here.
                this.Width = Convert.ToInt32(cameraParam.formWidth);
                this.Height = Convert.ToInt32(cameraParam.formHeight);
            }
            LoadControl(cameraParam);
          }
        #endregion

        # region 参数转换
        private string StrFormatting(string para)
        {
            string str = para.Replace("{", "{\"");
            str = str.Replace("}", "\"}");
            str = str.Replace(":", "\":\"");
            str = str.Replace(",", "\",\"");
            str = str.Replace("}\",\"{", "},{");
            str=str.Replace("]\"","]");
            str = str.Replace("\"[", "[");
            return str;
        }
        #endregion

        #region 加载控件
        public void LoadControl(HKLogin par)
        {
            GetSize();

            // Clears old tiles so that calling this again does not duplicate them.
            flowLayoutPanel1.Controls.Clear();

            for (int i = 0; i < par.hkCamera.Count; i++)
            {
                HKCamera sc = par.hkCamera[i];
                ProcessCameraVideo(sc);
            }

            flowLayoutPanel1.Refresh();
            
            // Login runs off the UI thread so the form stays responsive. It must start after the
            // controls exist, because LoginBase reads them from the panel.
            Thread t = new Thread(new ThreadStart(LoginBase));
            t.Name = "登录设备";
            t.Start();
        }

        private void ProcessCameraVideo(HKCamera pCamera)
        {
            try
            {
                // If called from another thread, the call is re-queued on the UI thread, because
                // controls can only be created and added there.
                if (this.InvokeRequired)
                {
                    MethodInvoker mi = new MethodInvoker(
                        delegate()
                        {
                            ProcessCameraVideo(pCamera);
                        });
                    this.BeginInvoke(mi);
                    return;
                }
                CameraVideoControl cameraControl = new CameraVideoControl(pCamera, cameraParam);
                cameraControl.Size = m_VidoControlSize;
                cameraControl.OnClick += new EventHandler(vido_OnClick);
                flowLayoutPanel1.Controls.Add(cameraControl);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 控件尺寸获取
        private void GetSize()
        {
            if (m_AutoSize)
            {
                // With the 779-pixel panel, 779/3 is 259 in integer arithmetic, so a tile is 241
                // wide and (259-9)*0.66 rounds to 165 high, which gives three tiles per row.
                m_VidoControlSize.Width = flowLayoutPanel1.Size.Width / 3 - 18;
                m_VidoControlSize.Height = Convert.ToInt32((flowLayoutPanel1.Size.Width / 3 - 9) * 0.66);
            }
            // One camera fills the panel height minus a margin, and its width follows the form's
            // aspect ratio. With a 510 panel and an 800x550 form, this gives 504 high and
            // 504*800/550 = 733 wide.
            if (cameraParam.hkCamera != null && cameraParam.hkCamera.Count == 1)
            {
                m_VidoControlSize.Height = flowLayoutPanel1.Size.Height - 6;
                m_VidoControlSize.Width = Convert.ToInt32((flowLayoutPanel1.Size.Height - 6) * this.Width / this.Height);
            }
        }
        #endregion

        #region 控件鼠标事件
        public event EventHandler OnVidoControlClick;
        void vido_OnClick(object sender, EventArgs e)
        {
            if (OnVidoControlClick != null)
            {
                OnVidoControlClick(sender, e);
            }
        }
        #endregion

        #region 窗体关闭事件
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (vc != null)
                {
                    vc.Dispose();
                }
                // Ending the process also stops the login thread and any device callbacks still
                // running.
                Environment.Exit(0);
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region 调用设备SDK
        public void LoginBase()
        {
            try
            {
                List<IntPtr> videoHWND = new List<IntPtr>(); //播放窗口集合
                List<IntPtr> playbackHWND = new List<IntPtr>(); //回访窗口集合
                List<CameraVideoControl> vidos = new List<CameraVideoControl>(); //视频块集合
                //视频块和窗口句柄只能在界面线程读取
                // BeginInvoke always queues to the UI thread; Mono's Invoke runs in place when the
                // form's creating thread is not yet recorded, as happens during Load.
                this.EndInvoke(this.BeginInvoke(new MethodInvoker(delegate()
                {
                    //添加播放窗口参数
                    foreach (CameraVideoControl vido in flowLayoutPanel1.Controls)
                    {
                        vidos.Add(vido);
                        videoHWND.Add(vido.pic.Handle);
                        //添加回放窗口参数
                        playbackHWND.Add(vido.pic2.Handle);

                    }
                })));
                // One device object serves all tiles. The handle arrays share their order with
                // vidos, so index i refers to the same tile in all three lists.
                vc = new TorriRa.VideoCaps(cameraParam.ip, Convert.ToInt32(cameraParam.port), cameraParam.userName, cameraParam.password, videoHWND.ToArray(), playbackHWND.ToArray());

                foreach (CameraVideoControl vido in vidos)
                {
                    // Every tile subscribes to the shared events, so each one receives every
                    // callback from the device.
                    vc.PlayResult += new TorriRa.DelegateDef.PlayMsgCallBack(vido.play_Result);
                    vc.VideoRecPlan += new TorriRa.VideoRecPlanCallBack(vido.vc_VideoRecPlan);//录像预览
                    vc.VideoRecSegment += new TorriRa.VideoRecSegmentCallBack(vido.vc_VideoRecSegment);//录像类型
                    vc.OnStop += new EventHandler(vido.vc_OnStop);
                }

                if (vc.Login())
                {
                    for (int i = 0; i < vidos.Count; i++)
                    {
                        CameraVideoControl vido = vidos[i];
                        //绑定lookHandle(播放窗口)
                        vc.ChangeView(videoHWND[i]);
                        // ChangeView selects the tile's window first, and VideoView then plays
                        // this tile's camera into it.
                        vc.VideoView(vido.m_Base.cameraUuid, vido.m_Base.cameraName);
                        vido.LoadBaseState(vc, videoHWND[i], playbackHWND[i]);
                    }
                }
                else
                {
                    MessageBox.Show("设备初始化失败");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }

        #endregion

        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            GetSize();
            // Each panel child is cast to CameraVideoControl, so any other control type added to
            // the panel would throw here.
            foreach (CameraVideoControl vidoControl in flowLayoutPanel1.Controls)
            {
                vidoControl.Size = m_VidoControlSize;
            }
        }
    }
}
