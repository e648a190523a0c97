namespace WPFComponent.Model
{
    /// <summary>
    /// 分段播放的一段
    /// </summary>
    public class SegmentInfo
    {
    }
}
