/*
 * Holds a window's play type, play handle and last selected window handle as plain properties,
 * without change notification.
 */
using System;

namespace TorriRa.BindClassDef
{
    public class VideoDetailParam
    {
        /// <summary>
        /// The defaults are the preview play type, a handle of -1 and IntPtr.Zero, used until a
        /// caller assigns other values.
        /// </summary>
        private EnumDef.enPlayType _playType = EnumDef.enPlayType.PLAY_TYPE_PREVIEW;
        private int _iPlayHandle = -1;
        private IntPtr _pLastSeledWndHandle = IntPtr.Zero;

        #region property

        public EnumDef.enPlayType PlayType
        {
            get { return _playType; }
            set { _playType = value; }
        }

        public int iPlayHandle
        {
            get { return _iPlayHandle; }
            set { _iPlayHandle = value; }
        }

        public IntPtr PLastSeledWndHandle
        {
            get { return _pLastSeledWndHandle; }
            set { _pLastSeledWndHandle = value; }
        }

        #endregion property
    }
}
