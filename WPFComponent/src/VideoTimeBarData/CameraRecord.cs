/*
 * Bundles one camera's recording data into one object, with a long ID and the playback time
 * reached so far. The three lists are created along with the record, so their getters never return
 * null unless a setter has assigned null.
 */
using System;
using System.Collections.Generic;

namespace WPFComponent.VideoTimeBarData
{
    /// <summary>
    /// 一个摄像头的录像记录：时间段、标签和稍后查询菜单
    /// </summary>
    public class CameraRecord
    {
        private List<TimePeriod> _periodList = new List<TimePeriod>();
        private List<RecordLabel> _recordLabelList = new List<RecordLabel>();
        private List<LaterQueryMenu> _laterQueryMenuList = new List<LaterQueryMenu>();

        public long ID { get; set; }

        public Camera Camera { get; set; }

        /// <summary>
        /// The setter swaps in a whole new list object, so code still holding the old list keeps
        /// that list and sees none of the new one's items.
        /// </summary>
        public List<TimePeriod> PeriodList
        {
            get { return _periodList; }
            set { _periodList = value; }
        }

        public List<RecordLabel> RecordLabelList
        {
            get { return _recordLabelList; }
            set { _recordLabelList = value; }
        }

        public List<LaterQueryMenu> LaterQueryMenuList
        {
            get { return _laterQueryMenuList; }
            set { _laterQueryMenuList = value; }
        }

        /// <summary>
        /// 当前播放到的时间
        /// </summary>
        public DateTime VideoTime { get; set; }
    }
}
