/*
 * Shows a warning box with an OK button over the owner window, its text and title looked up by key
 * through GlobalInfo.
 */
using System.Windows;

namespace WPFComponent.Common
{
    /// <summary>
    /// 常用提示框
    /// </summary>
    public static class MsgBoxUtility
    {
        /// <summary>
        /// 提示标签描述不能为空
        /// </summary>
        public static void ShowLableDesNotNull(Window owner)
        {
            DorderixMessageBox.Show(owner, GlobalInfo.GetControlText("StrLabelDesNotNull"),
                GlobalInfo.GetControlText("StrPrompt"), MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
