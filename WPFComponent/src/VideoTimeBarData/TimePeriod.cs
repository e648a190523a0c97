using System;

namespace WPFComponent.VideoTimeBarData
{
    /// <summary>
    /// 录像时间段
    /// </summary>
    public class TimePeriod
    {
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        /// <summary>
        /// 录像类型，对应 VideoTimeBar.AddVideoType 添加的类型
        /// </summary>
        public int RecordType { get; set; }

        /// <summary>
        /// 本次渲染中是否已绘制。合并列表与摄像头列表共用时间段对象，绘制过的不再重复绘制
        /// </summary>
        public bool IsRedrawn { get; set; }

        /// <summary>
        /// 复位渲染状态
        /// </summary>
        public void ResetRedrawStatus()
        {
            IsRedrawn = false;
        }
    }
}
