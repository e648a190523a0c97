/*
 * default(CameraMouseAction) is StartTime, not Unknown, because StartTime is 0.
 */
namespace WPFComponent.Controls
{
    public enum CameraMouseAction
    {
        StartTime = 0,
        EndTime,
        SelectLabel,
        LaterCustomMenu,
        Unknown
    }
}
