/*
 * Carries one DateTime, set in the constructor; the private setter keeps it fixed afterwards.
 */
using System;

namespace WPFComponent.Model
{
    /// <summary>
    /// 录像查询事件参数
    /// </summary>
    public class DoSearchRecordEventArgs : EventArgs
    {
        public DoSearchRecordEventArgs(DateTime searchTime)
        {
            SearchTime = searchTime;
        }

        public DateTime SearchTime { get; private set; }
    }
}
