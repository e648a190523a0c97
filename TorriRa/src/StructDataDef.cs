/*
 * Managed mirrors of the platform's structures: a page request and response for the paged queries,
 * fixed-size ANSI records for control units, regions, devices and cameras, linked-list nodes for
 * recording plans and sections, and video detail info. UUID_LEN and NAME_LEN fix the string field
 * sizes.
 */
using System;
using System.Runtime.InteropServices;

namespace TorriRa
{
    /// <summary>
    /// 平台接口结构体定义。顺序布局，字符串为定长，VideoCaps 按 Marshal.SizeOf 逐条读取缓冲区
    /// </summary>
    public class StructDataDef
    {
        /// <summary>
        /// With ANSI marshaling each char is a byte, so a UUID field takes 64 bytes and holds at
        /// most 63 chars plus the terminator.
        /// </summary>
        public const int UUID_LEN = 64;
        public const int NAME_LEN = 128;

        //分页请求
        [StructLayout(LayoutKind.Sequential)]
        public struct stPageReq
        {
            public int iPageNo;
            public int iPageRows;
        }

        //分页应答
        [StructLayout(LayoutKind.Sequential)]
        public struct stPageRsp
        {
            /// <summary>
            /// Three ints then a long: default packing puts iUpdateTime at offset 16, so the struct
            /// is 24 bytes.
            /// </summary>
            public int iPageNo;
            public int iRealRows;
            public int iTotalPage;
            public long iUpdateTime;
        }

        //控制中心
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct stCtrlUnit
        {
            /// <summary>
            /// 64 + 128 + 64 = 256 bytes per record; stDevice has the same size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = UUID_LEN)]
            public string szCtrlUnitUuid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NAME_LEN)]
            public string szCtrlUnitName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = UUID_LEN)]
            public string szParentCtrlUnitUuid;
        }

        //区域
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct stRegion
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = UUID_LEN)]
            public string szRegionUuid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NAME_LEN)]
            public string szRegionName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = UUID_LEN)]
            public string szParentRegionUuid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = UUID_LEN)]
            public string szParentCtrlUnitUuid;
        }

        //编码设备
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct stDevice
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = UUID_LEN)]
            public string szDeviceUuid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NAME_LEN)]
            public string szDeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = UUID_LEN)]
            public string szCtrlUnitUuid;
        }

        //监控点
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct stCamera
        {
            /// <summary>
            /// 64 + 128 + 64 + 64 = 320 bytes per record, the same as stRegion.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = UUID_LEN)]
            public string szCameraUuid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NAME_LEN)]
            public string szCameraName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = UUID_LEN)]
            public string szDeviceUuid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = UUID_LEN)]
            public string szRegionUuid;
        }

        //录像计划（链表）
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct stRecPlan
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = UUID_LEN)]
            public string szRecPlanUuid;
            /// <summary>
            /// The 4-byte enum sits at 64; pNext is at 68 on 32-bit and, after padding, at 72 on
            /// 64-bit, giving 72 or 80 bytes.
            /// </summary>
            public EnumDef.recLocationType enLocation;
            public IntPtr pNext;
        }

        //录像片段（链表）
        [StructLayout(LayoutKind.Sequential)]
        public struct stRecSection
        {
            public long i64StartTime;
            public long i64EndTime;
            /// <summary>
            /// A zero pNext ends the list.
            /// </summary>
            public IntPtr pNext;
        }

        //视频详细信息
        [StructLayout(LayoutKind.Sequential)]
        public struct stVideoDetailInfo
        {
            public int iPicWidth;
            public int iPicHeight;
            /// <summary>
            /// The ulong sits at offset 8 after the two ints, so the struct is 16 bytes in all.
            /// </summary>
            public ulong ui64FrameRate;
        }
    }
}
