namespace WPFComponent.Controls
{
    /// <summary>
    /// TimePicker 的日历弹出框
    /// </summary>
    public class Popup : System.Windows.Controls.Primitives.Popup
    {
    }
}
