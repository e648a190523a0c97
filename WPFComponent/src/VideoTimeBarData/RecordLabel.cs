/*
 * Tags a point in a recording with an ID, a description and a time. Its LabelInfo is created with
 * the label and has no setter to replace it.
 */
using System;
using WPFComponent.Model;

namespace WPFComponent.VideoTimeBarData
{
    /// <summary>
    /// 录像标签
    /// </summary>
    public class RecordLabel
    {
        private LabelInfo _labelInfo = new LabelInfo();

        public long ID { get; set; }

        public string Description { get; set; }

        public DateTime Time { get; set; }

        public LabelInfo LabelInfo
        {
            get { return _labelInfo; }
        }
    }
}
