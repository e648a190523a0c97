/*
 * Plain data for one monitoring point: its uuid and display name.
 */
namespace AppCamera
{
    /// <summary>
    /// 监控点参数
    /// </summary>
    public class HKCamera
    {
        public string cameraUuid;
        public string cameraName;
    }
}
