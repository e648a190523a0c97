/*
 * Keeps two native pointers, both zero until a caller sets them through read-write properties, and
 * extends the base source's disposal so that cleanup runs before base disposal.
 */
using System;
using System.Windows.Interop;
using System.Windows;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using WPFComponent.Common;

namespace Playback
{
    public class CWrapToolbarSource : DorderixHwndSource, IDisposable
    {
        /// <summary>
        /// Only stored and returned here; this class never reads or frees the handle itself.
        /// </summary>
        private IntPtr m_pMouseEnterControl = IntPtr.Zero;

        private IntPtr m_pMouseLeaveControl = IntPtr.Zero;

        private void CleanUp()
        {
        }

        #region 接口实现

        public IntPtr MouseEnterControl
        {
            get { return m_pMouseEnterControl; }
            set { m_pMouseEnterControl = value; }
        }

        public IntPtr MouseLeaveControl
        {
            get { return m_pMouseLeaveControl; }
            set { m_pMouseLeaveControl = value; }
        }
        #endregion

        #region Dispose

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // A false argument does nothing at all.
            if (disposing)
            {
                // The finally makes base disposal run even if CleanUp throws.
                try
                {
                    CleanUp();
                }
                finally
                {
                    base.Dispose();
                }
            }
        }

        /// <summary>
        /// The class lists IDisposable again, so calls through that interface reach this method
        /// rather than the base one.
        /// </summary>
        public new void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
