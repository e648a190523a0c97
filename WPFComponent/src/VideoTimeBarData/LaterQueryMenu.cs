/*
 * Pairs a long ID with the text one menu entry shows.
 */
namespace WPFComponent.VideoTimeBarData
{
    /// <summary>
    /// 稍后查询菜单项
    /// </summary>
    public class LaterQueryMenu
    {
        public long ID { get; set; }

        public string Text { get; set; }
    }
}
