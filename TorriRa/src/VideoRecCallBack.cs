using System.Collections.Generic;
using BIND = TorriRa.BindClassDef;

namespace TorriRa
{
    /// <summary>
    /// 录像回放计划表委托
    /// </summary>
    /// <param name="planList">计划表</param>
    public delegate void VideoRecPlanCallBack(List<BIND.CommonDef> planList);

    /// <summary>
    /// 录像回放时间段委托
    /// </summary>
    /// <param name="planList">计划表</param>
    public delegate void VideoRecSegmentCallBack(List<BIND.CommonDef> planList);
}
