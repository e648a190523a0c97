namespace AppCamera
{
    /// <summary>
    /// 抓图类型
    /// </summary>
    public enum CaptureType
    {
    }
}
