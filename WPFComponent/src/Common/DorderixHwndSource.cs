/*
 * Creates a native window for hosting WPF content; derived classes clean up by overriding
 * Dispose(bool), which calls the base Dispose only when disposing is true.
 */
using System;
using System.Windows.Interop;

namespace WPFComponent.Common
{
    /// <summary>
    /// 承载 WPF 控件的本地窗口，CustomData 保存本地调用方的数据。
    /// 释放走 HwndSource.Dispose()，不会回调到 Dispose(bool)，派生类在 Dispose(bool) 中调用 base.Dispose() 不会递归
    /// </summary>
    public class DorderixHwndSource : HwndSource
    {
        /// <summary>
        /// WS_POPUP without the WS_VISIBLE bit, so the window starts hidden; unchecked is needed
        /// because 0x80000000 exceeds int.MaxValue.
        /// </summary>
        private const int WS_POPUP = unchecked((int)0x80000000);

        /// <summary>
        /// Zero until a caller sets it; never read or freed here, so the caller owns what it points
        /// to.
        /// </summary>
        private IntPtr _customData = IntPtr.Zero;

        /// <summary>
        /// 不可见的顶层窗口，由创建者再设为某窗口的子窗口
        /// </summary>
        public DorderixHwndSource()
            : this(new HwndSourceParameters("DorderixHwndSource") { WindowStyle = WS_POPUP })
        {
        }

        public DorderixHwndSource(HwndSourceParameters parameters)
            : base(parameters)
        {
        }

        public IntPtr CustomData
        {
            get { return _customData; }
            set { _customData = value; }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose();
            }
        }
    }
}
