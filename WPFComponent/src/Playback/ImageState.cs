using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using WPFComponent.Common;
using WPFComponent.VideoTimeBarData;

namespace WPFComponent.Playback
{
    /// <summary>
    /// 录像轴上按钮的状态
    /// </summary>
    public enum ImageState
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal,

        /// <summary>
        /// 选定
        /// </summary>
        Hot,

        /// <summary>
        /// 按下
        /// </summary>
        Pressed,

        /// <summary>
        /// 不可用
        /// </summary>
        Disabled
    };
}
