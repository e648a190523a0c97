/*
 * Bridges native playback code and WPF. It declares Win32 imports, wraps unmanaged allocation and
 * UTF-16 buffers, and converts COLORREF values, bitmaps, icons and native recording records into
 * WPF and managed objects. It also hosts WPF controls inside child windows of a native parent.
 * Each Create method builds a control, hosts it in an HwndSource whose window is a child of
 * hParent, and stores the window handle as a uint in a field of the native object. The matching
 * Destroy method passes that same field to Close, which disposes the source and zeroes the field.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WPFComponent;
using WPFComponent.Common;
using WPFComponent.Simple;
using WPFComponent.VideoTimeBarData;

internal partial class Module1
{
    #region Win32

    /// <summary>
    /// Indexes for GetWindowLongW and SetWindowLongW: GWL_STYLE selects the window style,
    /// GWLP_USERDATA the per-window slot that CreateVideoTimeBar fills.
    /// </summary>
    private const int GWL_STYLE = -16;
    private const int GWLP_USERDATA = -21;
    /// <summary>
    /// Style bits for hosted windows: child of its parent, visible at creation, and not painting
    /// over its own child windows.
    /// </summary>
    private const int WS_CHILD = 0x40000000;
    private const int WS_VISIBLE = 0x10000000;
    private const int WS_CLIPCHILDREN = 0x02000000;

    [DllImport("kernel32.dll")]
    internal static extern unsafe int MultiByteToWideChar(uint CodePage, uint dwFlags, sbyte* lpMultiByteStr, int cbMultiByte, char* lpWideCharStr, int cchWideChar);

    [DllImport("user32.dll")]
    internal static extern unsafe int ShowWindow(HWND__* hWnd, int nCmdShow);

    [DllImport("user32.dll")]
    internal static extern uint SetFocus(uint hWnd);

    [DllImport("user32.dll")]
    internal static extern unsafe int GetWindowLongW(HWND__* hWnd, int nIndex);

    [DllImport("user32.dll")]
    internal static extern unsafe int SetWindowLongW(HWND__* hWnd, int nIndex, int dwNewLong);

    [DllImport("user32.dll")]
    internal static extern unsafe HWND__* SetParent(HWND__* hWndChild, HWND__* hWndNewParent);

    #endregion

    #region 内存和字符串

    /// <summary>
    /// Memory comes from Marshal.AllocHGlobal and is not cleared here; release it only with delete,
    /// which calls the matching FreeHGlobal.
    /// </summary>
    internal static unsafe void* @new(uint cb)
    {
        return Marshal.AllocHGlobal((IntPtr)cb).ToPointer();
    }

    internal static unsafe void delete(void* p)
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }

    //字符转字符串
    internal static unsafe string ToManagedString(char* pText, int nLen)
    {
        // Copies exactly nLen chars and needs no terminator; nLen 0 gives an empty string.
        return new string(pText, 0, nLen);
    }

    //字符串连同结束符写入本地缓冲区，缓冲区由调用方保证足够大
    internal static unsafe void CopyToBuffer(string text, char* pBuffer)
    {
        // A null string is written as just the terminator.
        if (text == null)
        {
            text = string.Empty;
        }
        for (int i = 0; i < text.Length; i++)
        {
            pBuffer[i] = text[i];
        }
        // The buffer needs text.Length + 1 chars: "abc" writes four, the last being '\0'.
        pBuffer[text.Length] = '\0';
    }

    #endregion

    #region 颜色和图片

    //COLORREF(0x00BBGGRR) 转 Color，忽略最高字节
    internal static Color ToColor(uint crColor)
    {
        // Red is the low byte: 0x00FF8000 gives R 0, G 128, B 255, and FromRgb makes the color
        // opaque.
        return Color.FromRgb((byte)(crColor & 0xFF), (byte)((crColor >> 8) & 0xFF), (byte)((crColor >> 16) & 0xFF));
    }

    internal static SolidColorBrush GetColorFromUIntIgnoreAlpha(uint crColor)
    {
        return new SolidColorBrush(ToColor(crColor));
    }

    /// <summary>
    /// 位图转换失败时返回 null。nImageType 为段图片类型（0 无效区，1 有效区，2 报警区），图片本身不因类型而变
    /// </summary>
    internal static unsafe BitmapSource ToWPFBitmap(HBITMAP__* hBitmap, int nImageType)
    {
        if (hBitmap == null)
        {
            return null;
        }
        try
        {
            // The whole bitmap is copied into a new BitmapSource with no palette; hBitmap itself
            // is not freed here.
            return Imaging.CreateBitmapSourceFromHBitmap((IntPtr)hBitmap, IntPtr.Zero, Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
        }
        catch (Exception)
        {
            return null;
        }
    }

    internal static unsafe ImageSource ToWPFIcon(HICON__* hIcon)
    {
        if (hIcon == null)
        {
            return null;
        }
        // Unlike ToWPFBitmap, a conversion error here is not caught and reaches the caller.
        return Imaging.CreateBitmapSourceFromHIcon((IntPtr)hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
    }

    #endregion

    #region 录像数据

    internal static unsafe Camera ToCamera(_Camera* pCamera)
    {
        Camera camera = new Camera();
        // Scans to the first NUL; the pointer difference is the length, so "Cam1" followed by NUL
        // gives 4.
        char* pEnd = pCamera->szName;
        while (*pEnd != 0)
        {
            pEnd++;
        }
        camera.Name = ToManagedString(pCamera->szName, (int)(pEnd - pCamera->szName));
        return camera;
    }

    private static unsafe DateTime ToDateTime(_SYSTEMTIME* pTime)
    {
        // wDayOfWeek is not read; out-of-range fields such as month 0 make the DateTime
        // constructor throw.
        return new DateTime(pTime->wYear, pTime->wMonth, pTime->wDay, pTime->wHour, pTime->wMinute, pTime->wSecond,
            pTime->wMilliseconds);
    }

    /// <summary>
    /// 沿 pNext 读取时间段链表，空链表得到空列表
    /// </summary>
    internal static unsafe List<TimePeriod> ToPeriodList(_CameraPeriodList* pPeriodList)
    {
        List<TimePeriod> list = new List<TimePeriod>();
        // A null head gives an empty list; nodes keep their native order.
        while (pPeriodList != null)
        {
            TimePeriod period = new TimePeriod();
            period.StartTime = ToDateTime(&pPeriodList->StartTime);
            period.EndTime = ToDateTime(&pPeriodList->EndTime);
            period.RecordType = pPeriodList->nType;
            list.Add(period);
            pPeriodList = pPeriodList->pNext;
        }
        return list;
    }

    #endregion

    #region 创建和销毁窗口

    //hParent 的子窗口参数
    private static unsafe HwndSourceParameters ChildParameters(HWND__* hParent)
    {
        // The string names the window; the parent together with WS_CHILD makes it a child of
        // hParent from creation.
        HwndSourceParameters parameters = new HwndSourceParameters("WPFComponent");
        parameters.ParentWindow = (IntPtr)hParent;
        parameters.WindowStyle = WS_CHILD | WS_VISIBLE | WS_CLIPCHILDREN;
        return parameters;
    }

    //设置根控件，返回窗口句柄供本地对象保存
    private static uint Host(HwndSource source, Visual control)
    {
        // The (long) cast and then the (uint) cast keep the low 32 bits of the handle, so 0x123456
        // stays 0x123456; Close later turns this uint back into an IntPtr.
        source.RootVisual = control;
        return (uint)(long)source.Handle;
    }

    //CWrapToolbarSource 创建时不带父窗口，创建后再设为 hParent 的子窗口
    private static unsafe uint HostWrap(HWND__* hParent, Visual control)
    {
        Playback.CWrapToolbarSource source = new Playback.CWrapToolbarSource();
        HWND__* hWnd = (HWND__*)source.Handle;
        // Style first, then SetParent, then Host: the control is attached only after the window
        // sits inside hParent.
        SetWindowLongW(hWnd, GWL_STYLE, WS_CHILD | WS_VISIBLE | WS_CLIPCHILDREN);
        SetParent(hWnd, hParent);
        return Host(source, control);
    }

    //释放窗口并清零句柄。CWrapToolbarSource 经 IDisposable 走它自己的 Dispose
    private static void Close(ref uint h)
    {
        // Zero means no window, and the field is reset to 0, so a second call to a Destroy method
        // does nothing; a handle that is not an HwndSource is only cleared.
        if (h != 0)
        {
            HwndSource source = HwndSource.FromHwnd(new IntPtr(h));
            if (source != null)
            {
                ((IDisposable)source).Dispose();
            }
            h = 0;
        }
    }

    internal static unsafe void CreateMainToolbar(Playback.CMainToolbarWPF* e, HWND__* hParent)
    {
        WPFComponent.Playback.MainToolbar bar = new WPFComponent.Playback.MainToolbar();
        bar.SetMessageReceiver((IntPtr)hParent);
        // The main toolbar, play tip, split bar, title bar and window status bar use
        // DorderixHwndSource, the single and wrap toolbars go through HostWrap, and the other
        // controls use a plain HwndSource.
        e->h = Host(new DorderixHwndSource(ChildParameters(hParent)), bar);
    }

    internal static unsafe void DestroyMainToolbar(Playback.CMainToolbarWPF* e)
    {
        Close(ref e->h);
    }

    internal static unsafe void CreatePlayTipWnd(Playback.CPlayTipWndWPF* e, HWND__* hParent)
    {
        // The handle goes into hOwner, not h, and DestroyPlayTipWnd closes hOwner; each Create and
        // Destroy pair must name the same field.
        e->hOwner = Host(new DorderixHwndSource(ChildParameters(hParent)), new WPFComponent.Playback.PlayTipWnd());
    }

    internal static unsafe void DestroyPlayTipWnd(Playback.CPlayTipWndWPF* e)
    {
        Close(ref e->hOwner);
    }

    internal static unsafe void CreateSingleToolbar(Playback.CSingleToolbarWPF* e, HWND__* hParent)
    {
        // SingleToolbar is hosted in a CWrapToolbarSource through HostWrap, like the wrap toolbar.
        e->h = HostWrap(hParent, new WPFComponent.Playback.SingleToolbar());
    }

    internal static unsafe void DestroySingleToolbar(Playback.CSingleToolbarWPF* e)
    {
        Close(ref e->h);
    }

    internal static unsafe void CreateSplitBar(Playback.CSplitBarWPF* e, HWND__* hParent)
    {
        // Stored in hOwner, like the play tip and status bar, while h is left as it was.
        e->hOwner = Host(new DorderixHwndSource(ChildParameters(hParent)), new WPFComponent.Playback.SplitBar());
    }

    internal static unsafe void DestroySplitBar(Playback.CSplitBarWPF* e)
    {
        Close(ref e->hOwner);
    }

    internal static unsafe void CreateTitleBar(Playback.CTitleBarWPF* e, HWND__* hParent)
    {
        e->h = Host(new DorderixHwndSource(ChildParameters(hParent)), new WPFComponent.Playback.TitleBar());
    }

    internal static unsafe void DestroyTitleBar(Playback.CTitleBarWPF* e)
    {
        Close(ref e->h);
    }

    internal static unsafe void CreateWindowStatusBar(CWindowStatusBarWPF* e, HWND__* hParent)
    {
        e->hOwner = Host(new DorderixHwndSource(ChildParameters(hParent)), new WPFComponent.Playback.WindowStatusBar());
    }

    internal static unsafe void DestroyWindowStatusBar(CWindowStatusBarWPF* e)
    {
        Close(ref e->hOwner);
    }

    internal static unsafe void CreateWrapToolbar(Playback.CWrapToolbarWPF* e, HWND__* hParent)
    {
        e->h = HostWrap(hParent, new WPFComponent.Playback.WrapToolbar());
    }

    internal static unsafe void DestroyWrapToolbar(Playback.CWrapToolbarWPF* e)
    {
        Close(ref e->h);
    }

    internal static unsafe void CreateLinearButton(Playback.CLinearButtonWPF* e, HWND__* hParent)
    {
        e->h = Host(new HwndSource(ChildParameters(hParent)), new LinearColorButton());
    }

    internal static unsafe void DestroyLinearButton(Playback.CLinearButtonWPF* e)
    {
        Close(ref e->h);
    }

    internal static unsafe void CreateTextBox(Playback.CTextBoxWPF* e, HWND__* hParent)
    {
        e->h = Host(new HwndSource(ChildParameters(hParent)), new WPFComponent.TextBox());
    }

    internal static unsafe void DestroyTextBox(Playback.CTextBoxWPF* e)
    {
        Close(ref e->h);
    }

    internal static unsafe void CreateTextListView(Playback.CTextListViewWPF* e, HWND__* hParent)
    {
        e->h = Host(new HwndSource(ChildParameters(hParent)), new TextListView());
    }

    internal static unsafe void DestroyTextListView(Playback.CTextListViewWPF* e)
    {
        Close(ref e->h);
    }

    internal static unsafe void CreateTimePicker(Playback.CTimePickerWPF* e, HWND__* hParent)
    {
        e->h = Host(new HwndSource(ChildParameters(hParent)), new TimePicker());
    }

    internal static unsafe void DestroyTimePicker(Playback.CTimePickerWPF* e)
    {
        Close(ref e->h);
    }

    internal static unsafe void CreateTreeViewComboBox(Playback.CTreeViewComboBoxWPF* e, HWND__* hParent)
    {
        e->h = Host(new HwndSource(ChildParameters(hParent)), new TreeViewComboBox());
    }

    internal static unsafe void DestroyTreeViewComboBox(Playback.CTreeViewComboBoxWPF* e)
    {
        Close(ref e->h);
    }

    /// <summary>
    /// 窗口的 GWLP_USERDATA 保存本地对象指针，GetCore 由此找回 CVideoTimeBarWPF
    /// </summary>
    internal static unsafe void CreateVideoTimeBar(CVideoTimeBarWPF* p, HWND__* hParent)
    {
        // Host must run before SetWindowLongW, because the window exists only once the HwndSource
        // is built.
        p->m_hVideoTimeBar = Host(new HwndSource(ChildParameters(hParent)), new VideoTimeBar());
        SetWindowLongW((HWND__*)p->m_hVideoTimeBar, GWLP_USERDATA, (int)p);
    }

    internal static unsafe void DestroyVideoTimeBar(CVideoTimeBarWPF* p)
    {
        // Closes the handle stored by CreateVideoTimeBar and zeroes m_hVideoTimeBar.
        Close(ref p->m_hVideoTimeBar);
    }

    #endregion
}
