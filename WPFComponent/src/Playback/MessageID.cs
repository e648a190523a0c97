/*
 * Window message IDs starting at WM_USER 0x400; the members after it take 0x401 to 0x404.
 */
namespace WPFComponent.Playback
{
    public enum MessageID
    {
        WM_USER = 0x400, //WM_USER message begin
        WM_WPF_CLICK,
        WM_WPF_CHECK,
        WM_WPF_UNCHECK,
        WM_WPF_SLIDERVAL_CHANGE
    };
}
