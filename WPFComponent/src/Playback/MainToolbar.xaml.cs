/*
 * Gives the playback toolbar its click handling and defines helper types around it. The toolbar
 * keeps a window handle from SetMessageReceiver. When the play check box is clicked, it hands that
 * handle, one of two message numbers chosen by the check state, and -1 to
 * Utility.Win32_PostMessage; the segment button instead opens a popup holding a new SplitBar given
 * the same handle. SetMessageReceiver has to be called before any click, or IntPtr.Zero is passed.
 * PBTB_STATE_V2 and PBTB_PLAY_STATE hold playback flags, and PNGLoader turns a resource name into
 * four per-state image brushes; none of them touches the toolbar here.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WPFComponent.Common;
using LogHelper = WPFComponent.Common.LogHelper;
using System.Windows.Threading;

namespace WPFComponent.Playback
{
    internal class ExternalMessage
    {
    }

    public partial class MainToolbar : UserControl
    {
         /// <summary>
         /// Passed as the third argument with each play message; cast to IntPtr it stays -1, so all
         /// bits are set.
         /// </summary>
         private const int ALL_WND_INDEX = -1;
        //
        // 构造 相关
        //
        #region 构造 Constructed

        public MainToolbar()
        {
            InitializeComponent();
        }

        #endregion

        //
        //回调函数
        //
        #region 回调函数

        public void SetMessageReceiver(IntPtr hWnd)
        {
            // Stored as is and read on every later click, so replacing it affects only clicks
            // after the call.
            _hWnd = hWnd;
        }

        public void SetPlayValue(Nullable<Boolean> isChecked)
        {
            // Setting IsChecked from code does not raise Click, so this call sends no message.
            this.PlayCheckBox.IsChecked = isChecked;
        }

        public void SetPlayEnabled(Boolean isEnabled)
        {
            // A disabled box takes no user clicks, and so sends none of the messages the click
            // handler posts.
            this.PlayCheckBox.IsEnabled = isEnabled;
        }
        #endregion

        //
        // 成员 Field
        //
        #region 成员 Field

        IntPtr _hWnd = IntPtr.Zero;

        #endregion


        //
        // UI事件
        //
        #region UI事件 VideoEditWnd event

        /// <summary>
        /// 单击事件
        /// </summary>
        private void BackPlayCheckBox_Click(object sender, RoutedEventArgs e)
        {
            Control target = sender as Control;

            // One handler serves both check boxes, telling them apart by comparing sender with
            // each named control.
            if (sender == BackPlayCheckBox) //倒放
            {
            }
            else if (sender == PlayCheckBox) //正放
            {
                Nullable<Boolean> isChecked = PlayCheckBox.IsChecked;
                // Worked cases: IsChecked true sends 33836 and false sends 33837. For null,
                // GetValueOrDefault also gives false, so it takes the else branch with 33837.
                if (isChecked.GetValueOrDefault() && isChecked.HasValue)
                {
                    Utility.Win32_PostMessage(_hWnd, (IntPtr)33836, (IntPtr)ALL_WND_INDEX, IntPtr.Zero);
                }
                else
                {
                    Utility.Win32_PostMessage(_hWnd, (IntPtr)33837, (IntPtr)ALL_WND_INDEX, IntPtr.Zero);
                }
            }
        }

        /// <summary>
        /// 分割弹窗
        /// </summary>
        private void SegmentSel_Clicked(object sender, RoutedEventArgs e)
        {
            // A new Popup and SplitBar are built on each click; nothing here keeps a reference to
            // them, so an earlier popup is not reused.
            Popup pop = new Popup();
            SplitBar bar = new SplitBar();
            // The new bar gets the toolbar's current handle, so a handle set later does not reach
            // a bar that is already open.
            bar.SetMessageReceiver(_hWnd);
            pop.Child = bar;
            pop.PlacementTarget = this.SegmentSelButton;              //显示的相对控件
            pop.Placement = PlacementMode.Top;  //显示位置
            pop.StaysOpen = false;              //单击其他地方关闭弹窗
            pop.Width = 200;
            pop.Height = 53;
            pop.AllowsTransparency = true;      //支持透明弹出窗口
            pop.IsOpen = true;                  //显示弹出窗口
        }

        #endregion
    }

    /// <summary>
    /// A plain value type of playback flags, so copies are independent. nSpeed has no access
    /// modifier and is therefore private, and default(PBTB_STATE_V2) leaves it at the enum's zero
    /// value until Init sets PB_SPEED_1_1.
    /// </summary>
    public struct PBTB_STATE_V2
    {
        public Boolean      bAnyOccupied;           //任意窗口是否有录像在播放
        public Boolean      bAnyPlaying;            //任意窗口是否在播放
        public Boolean      bAnyCanSnap;            //任一播放窗口是否可截图(视频流，压缩有I帧)
        public Boolean      bAnyCanBackward;        //是否有关键帧,压缩有I帧就为True
        public Boolean      bAnyCanBackwardByFrame; //可以帧退
        public Boolean      bAnyForward;            //任意窗口是否是前放
        public Boolean      bAnyBackward;           //任意窗口是否是后放
        public Boolean      bAnyPaused;             //任意窗口是否暂停
        public Boolean      bAllAdaptive;           //是否所有窗口自适应模式
        public Boolean      bFullScr;               //是否是全屏状态
        public Boolean      bSectionPlay;           //是否所有窗口处于分段播放状态
        public Boolean      bSynPlay;               //是否可以进行同步播放
        PLAYBACK_SPEED      nSpeed;                 //当前选中窗口的速度

        public void Init()
        {
            bAnyOccupied            = false;
            bAnyPlaying             = false;
            bAnyCanSnap             = false;
            bAnyCanBackward         = false;
            bAnyCanBackwardByFrame  = false;
            bAnyForward             = false;
            bAnyBackward            = false;
            bAnyPaused              = false;
            bAllAdaptive            = false;
            bFullScr                = false;
            bSectionPlay            = false;
            bSynPlay                = false;
            nSpeed                  = PLAYBACK_SPEED.PB_SPEED_1_1;
        }
    }

    /// <summary>
    /// Loads one PNG resource from the Playback/Resources folder and holds one brush per image
    /// state; until a LoadPng call succeeds, every state's brush is null.
    /// </summary>
    public class PNGLoader
    {
        public Boolean LoadPng(String pngStr)
        {
            Boolean ret = false;
            // Example: the name "play" becomes .../Playback/Resources/play.png, so callers pass
            // the bare name without the extension.
            String ImgName = @"pack://Application:,,,/WPFComponent;Component/Playback/Resources/";
            ImgName += pngStr;
            ImgName += ".png";
            try
            {
                Uri uri = new Uri(ImgName, UriKind.Absolute);
                this._imgSrc = new BitmapImage(uri);
                // 一张图用于全部四种状态，调用者可再用 SetStateImg 替换某一状态
                this._pngNormal = new ImageBrush(this._imgSrc);
                // Each state gets its own ImageBrush object, so changing one brush's properties
                // leaves the other three as they are.
                this._pngHot = new ImageBrush(this._imgSrc);
                this._pngPressed = new ImageBrush(this._imgSrc);
                this._pngDisabled = new ImageBrush(this._imgSrc);
                ret = true;
            }catch (Exception ex)
            {
                // Exceptions are logged and turned into a false result rather than passed on to
                // the caller.
                LogHelper.Log.Error("PNGLoader.LoadPng " + ex.ToString());
            }
            return ret;
        }

        /// <summary>
        /// Returns the brush stored for the state, or null for a state not listed or when nothing
        /// has been loaded.
        /// </summary>
        public ImageBrush GetStateImg(ImageState state)
        {
            ImageBrush ret = null;
            switch (state)
            {
                case ImageState.Normal:
                    ret = this._pngNormal;
                    break;
                case ImageState.Hot:
                    ret = this._pngHot;
                    break;
                case ImageState.Pressed:
                    ret = this._pngPressed;
                    break;
                case ImageState.Disabled:
                    ret = this._pngDisabled;
                    break;
            }
            return ret;
        }

        public Boolean SetStateImg(ImageState state, ImageBrush brush)
        {
            // A null brush is refused with false, and the stored brush for that state is kept.
            if (null == brush)
            {
                return false;
            }

            switch (state)
            {
                case ImageState.Normal:
                    this._pngNormal = brush;
                    break;
                case ImageState.Hot:
                    this._pngHot = brush;
                    break;
                case ImageState.Pressed:
                    this._pngPressed = brush;
                    break;
                case ImageState.Disabled:
                    this._pngDisabled = brush;
                    break;
            }
            return true;
        }

        private ImageSource _imgSrc     = null;
        private ImageBrush  _pngNormal  = null;
        private ImageBrush  _pngHot     = null;
        private ImageBrush  _pngPressed = null;
        private ImageBrush  _pngDisabled= null;
    }

    /// <summary>
    /// Per-window playback flags as a class, so instances are shared by reference, unlike
    /// PBTB_STATE_V2; nSpeed here is a plain int rather than PLAYBACK_SPEED.
    /// </summary>
    public class PBTB_PLAY_STATE
    {
        public Boolean              bOccupied;              //录像是否可被PlayBack控制
        public Boolean              bPlaying;               //是否正在播放，暂停等状态均为true
        public Boolean              bCanBackward;
        public Boolean              bCanBackwardByFrame;    //是否可以帧退
        public Boolean              bForward;               //是否是正向播放
        public Boolean              bBackward;              //是否是反向播放
        public Boolean              bPaused;                //是否处于暂停状态
        public int                  nSpeed;

        public PBTB_PLAY_STATE()
        {
            bOccupied               = false;
            bPlaying                = false;
            bCanBackward            = false;
            bCanBackwardByFrame     = false;
            bForward                = false;
            bBackward               = false;
            bPaused                 = false;
            nSpeed                  = 0;
        }
    };
}
