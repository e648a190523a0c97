namespace AppCamera
{
    /// <summary>
    /// 播放控件类型
    /// </summary>
    public enum PlayControlType
    {
    }
}
