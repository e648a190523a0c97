/*
 * A public-field bundle holding a start flag, play and operation types, a recording location,
 * three longs, a window handle and four strings; nothing notifies on change.
 */
using System;

namespace TorriRa.BindClassDef
{
    public class ThreadParam
    {
        public bool bStart;
        public EnumDef.enPlayType playType;
        public EnumDef.enThreadOperType operType;
        public EnumDef.recLocationType recLocation;
        public long lParam1;
        public long lParam2;
        public long lParam3;
        public IntPtr pSeledWndHandle = default(IntPtr);
        public string szParam1;
        public string szParam2;
        public string szParam3;
        public string szParam4;// 对讲请求协议
    }
}
