// The native playback classes and structures that Module1's functions receive, as unsafe structs
// with the fields those functions read. Each native class starts with its vtable slot, so its
// handles sit at fixed offsets from 4 on; the layouts are explicit so the offsets hold on any
// platform, the raw reads in Module1.Controls.cs included.
using System.Runtime.InteropServices;

/// <summary>
/// Opaque handle types, only ever used through pointers; the int field just gives each one a size.
/// </summary>
public struct HWND__
{
    public int unused;
}

public struct HBITMAP__
{
    public int unused;
}

public struct HICON__
{
    public int unused;
}

/// <summary>
/// Holds only the SkinType enum, numbered 0 for Simple through 4 for Skin2.
/// </summary>
public struct CControlWPF
{
    public enum SkinType
    {
        Simple,
        Classic,
        Blue,
        Skin1,
        Skin2
    }
}

/// <summary>
/// Each 16-byte layout covers the 4-byte vtable slot plus three 4-byte handle slots at 4, 8 and 12,
/// whether or not a struct names them all.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public struct CWindowStatusBarWPF
{
    [FieldOffset(4)] public uint h;
    [FieldOffset(8)] public uint hOwner;
}

[StructLayout(LayoutKind.Explicit, Size = 16)]
public struct CVideoTimeBarWPF
{
    /// <summary>
    /// Written by CreateVideoTimeBar and closed by DestroyVideoTimeBar.
    /// </summary>
    [FieldOffset(4)] public uint m_hVideoTimeBar;
}

/// <summary>
/// Eight ushorts, 16 bytes, in the Win32 SYSTEMTIME order that ToDateTime reads.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct _SYSTEMTIME
{
    public ushort wYear;
    public ushort wMonth;
    public ushort wDayOfWeek;
    public ushort wDay;
    public ushort wHour;
    public ushort wMinute;
    public ushort wSecond;
    public ushort wMilliseconds;
}

//摄像机
public unsafe struct _Camera
{
    /// <summary>
    /// 64 UTF-16 chars, 128 bytes; ToCamera reads up to the first NUL.
    /// </summary>
    public fixed char szName[64];
}

//录像时间段链表
public unsafe struct _CameraPeriodList
{
    /// <summary>
    /// Embedded by value, so ToPeriodList can take their addresses straight from the node pointer.
    /// </summary>
    public _SYSTEMTIME StartTime;
    public _SYSTEMTIME EndTime;
    public int nType;
    /// <summary>
    /// Null ends the list in ToPeriodList.
    /// </summary>
    public _CameraPeriodList* pNext;
}

//录像标签链表
public unsafe struct _CameraLabelList
{
    public long ID;
    public int nType;
    /// <summary>
    /// Fixed 128 UTF-16 chars, 256 bytes.
    /// </summary>
    public fixed char szLabel[128];
    public _CameraLabelList* pNext;
}

//稍后查询菜单链表
public unsafe struct _CameraMenuList
{
    public long ID;
    public fixed char szMenu[64];
    public _CameraMenuList* pNext;
}

//摄像头录像记录
public unsafe struct _CameraRecord
{
    /// <summary>
    /// Holds the camera by value and the heads of three separate linked lists.
    /// </summary>
    public long ID;
    public _Camera Camera;
    public _CameraPeriodList* pPeriodList;
    public _CameraLabelList* pLabelList;
    public _CameraMenuList* pMenuList;
}

//树节点，Module1.Controls.cs 按偏移读写，数组步长 1044
[StructLayout(LayoutKind.Explicit, Size = 1044)]
public unsafe struct _stNodeInfo
{
    [FieldOffset(4)] public int nData;
    [FieldOffset(8)] public int nTag;
    [FieldOffset(12)] public int nNodeType;
    [FieldOffset(16)] public int nChecked;
    /// <summary>
    /// The offsets follow from the char counts: szName's 128 chars take 256 bytes from 20 to 276,
    /// szToolTip ends at 532, and szIconUrl's 256 chars end at 1044, the struct size.
    /// </summary>
    [FieldOffset(20)] public fixed char szName[128];
    [FieldOffset(276)] public fixed char szToolTip[128];
    [FieldOffset(532)] public fixed char szIconUrl[256];
}

namespace Playback
{
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct CMainToolbarWPF
    {
        [FieldOffset(4)] public uint h;
    }

    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct CPlayTipWndWPF
    {
        [FieldOffset(4)] public uint hProc;
        [FieldOffset(8)] public uint hOwner;
    }

    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct CSingleToolbarWPF
    {
        [FieldOffset(4)] public uint h;
        [FieldOffset(8)] public uint hOwner;
    }

    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct CSplitBarWPF
    {
        [FieldOffset(4)] public uint h;
        [FieldOffset(8)] public uint hOwner;
    }

    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct CTitleBarWPF
    {
        [FieldOffset(4)] public uint h;
        [FieldOffset(8)] public uint hOwner;
        /// <summary>
        /// The three handles fill offsets 4 to 15, all of the struct after the vtable slot.
        /// </summary>
        [FieldOffset(12)] public uint hOwnerWnd;
    }

    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct CWrapToolbarWPF
    {
        [FieldOffset(4)] public uint h;
    }

    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct CLinearButtonWPF
    {
        [FieldOffset(4)] public uint h;
        [FieldOffset(8)] public uint hOwner;
        /// <summary>
        /// CreateLinearButton writes only h, and CreateTreeViewComboBox does the same for its
        /// struct.
        /// </summary>
        [FieldOffset(12)] public uint hParent;
    }

    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct CTextBoxWPF
    {
        [FieldOffset(4)] public uint h;
    }

    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct CTextListViewWPF
    {
        [FieldOffset(4)] public uint h;
    }

    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct CTimePickerWPF
    {
        [FieldOffset(4)] public uint h;
    }

    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct CTreeViewComboBoxWPF
    {
        [FieldOffset(4)] public uint h;
        [FieldOffset(8)] public uint hOwner;
        [FieldOffset(12)] public uint hParent;
    }

    //播放状态，与 WPFComponent.Playback.PBTB_PLAY_STATE 对应
    [StructLayout(LayoutKind.Sequential)]
    public struct PBTB_PLAY_STATE
    {
        /// <summary>
        /// Eight ints, 32 bytes; the flags are ints rather than bool so each keeps a 4-byte slot.
        /// </summary>
        public int bOccupied;
        public int bPlaying;
        public int bCanBackward;
        public int bCanBackwardByFrame;
        public int bForward;
        public int bBackward;
        public int bPaused;
        public int nSpeed;
    }
}
