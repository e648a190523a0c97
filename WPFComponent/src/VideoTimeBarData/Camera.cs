/*
 * Holds only a settable name; CameraRecord refers to an instance through its Camera property.
 */
namespace WPFComponent.VideoTimeBarData
{
    /// <summary>
    /// 录像所属的摄像机
    /// </summary>
    public class Camera
    {
        public string Name { get; set; }
    }
}
