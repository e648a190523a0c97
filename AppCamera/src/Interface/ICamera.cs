/*
 * Contract for one camera vendor: seven operations each take a Guid for the target and return a
 * ResultValue, and InitializeState, LandState and PlayState expose state as read-only ResultValue
 * properties.
 */
namespace AppCamera.Interface
{
    /// <summary>
    /// 摄像头厂商接口
    /// </summary>
    public interface ICamera
    {
        ResultValue PlayVido(System.Guid baseid);
        ResultValue StopVido(System.Guid baseid);
        ResultValue LoadBase(System.Guid baseid);
        ResultValue LoginBase(System.Guid baseid);
        ResultValue CloseBase(System.Guid baseid);
        ResultValue CaptureBase(System.Guid baseid, CaptureType capturetype);
        ResultValue VideotapeBase(System.Guid baseid);
        ResultValue InitializeState { get; }
        ResultValue LandState { get; }
        ResultValue PlayState { get; }
    }
}
