/*
 * Connects native wrapper objects to WPF controls hosted in Win32 windows. Each method except the
 * Assign overloads takes a pointer to a native wrapper and reads the 32-bit window handle stored
 * at bytes 4 to 7. It then gets the HwndSource for that window and casts its RootVisual to the
 * expected control. Native arguments are converted to managed values and passed on: UTF-16
 * strings, 0/1 flags, colour values, bitmap handles, a SYSTEMTIME and fixed-layout node records.
 * Results come back as return values or are written into caller buffers. The class keeps no state
 * of its own, and a zero handle makes each call do nothing and return its default.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using WPFComponent;
using WPFComponent.Simple;
using WPFComponent.Playback;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;
using Playback;
using DorderixSimple;

internal unsafe partial class Module1
{
    /// <summary>
    /// Stores the raw address pData in the toolbar source's CustomData and reads nothing from it.
    /// With a zero handle or no matching source, the call does nothing.
    /// </summary>
    static internal void SetCustomData(CWrapToolbarWPF *e, void *pData)
    {
        uint _handle;
        CWrapToolbarSource appWindow;
        // The second 32-bit slot of the native object, bytes 4 to 7, holds the window handle. Zero
        // means no window is attached, and every toolbar method then skips all of its work.
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            // The window's HwndSource is cast to CWrapToolbarSource, the type that carries
            // CustomData. The null check below covers a handle that has no WPF source.
            appWindow = (CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)_handle);
            if (null != appWindow)
            {
                appWindow.CustomData = (IntPtr)pData;
            }
        }
    }
    /// <summary>
    /// Adds a button with one image and a tooltip. A null native string becomes an empty string
    /// rather than null, so the toolbar always receives two non-null strings.
    /// </summary>
    static internal void AddButtonOneGraphic(CWrapToolbarWPF *e, int ID, char* wszGraphic, char* wszTooltip)
    {
        uint _handle;
        CWrapToolbarSource appWindow;
        string strGraphic, strToolTip;

        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
         
            appWindow = (CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)_handle);
            if (null != appWindow)
            {
                strGraphic = string.Empty;
                if (null != wszGraphic)
                {
                    // Reads UTF-16 characters up to the first zero terminator.
                    strGraphic = Marshal.PtrToStringUni((IntPtr)wszGraphic);
                }
                strToolTip = string.Empty;
                if (null != wszTooltip)
                {
                    strToolTip = Marshal.PtrToStringUni((IntPtr)wszTooltip);
                }
                
                // The toolbar control is the root visual of the hosted window. Every toolbar
                // method reaches it the same way.
                WrapToolbar wrapToolbar = appWindow.RootVisual as WrapToolbar;
                wrapToolbar.AddButtonOneGraphic(ID, strGraphic, strToolTip);
            }
        }
    }
    /// <summary>
    /// Forwards dWidth unchanged to the toolbar's ArrangeButton. No conversion or range check
    /// happens here.
    /// </summary>
    static internal void ArrangeButton(CWrapToolbarWPF *e, double dWidth)
    {
        uint _handle;
        CWrapToolbarSource appWindow;
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {

            appWindow = (CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)_handle);
            if (null != appWindow)
            {
                WrapToolbar wrapToolbar = appWindow.RootVisual as WrapToolbar;
                wrapToolbar.ArrangeButton(dWidth);
            }
        }
    }
    /// <summary>
    /// Forwards to the toolbar's AddPlaceHolder. There are no arguments to convert.
    /// </summary>
    static internal void AddPlaceHolder(CWrapToolbarWPF *e)
    {
        uint _handle;
        CWrapToolbarSource appWindow;
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {

            appWindow = (CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)_handle);
            if (null != appWindow)
            {
                WrapToolbar wrapToolbar = appWindow.RootVisual as WrapToolbar;
                wrapToolbar.AddPlaceHolder();
            }
        }
    }
    /// <summary>
    /// Short overload that passes only an ID and a tooltip. A null tooltip pointer becomes an empty
    /// string.
    /// </summary>
    static internal void AddVolumeCheckBox(CWrapToolbarWPF *e, int ID, char* wszToolTip)
    {
        uint _handle;
        CWrapToolbarSource appWindow;
        string strToolTip;

        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            appWindow = (CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)_handle);
            if (null != appWindow)
            {
                WrapToolbar wrapToolbar = appWindow.RootVisual as WrapToolbar;
                strToolTip = string.Empty;
                if (null != wszToolTip)
                {
                    strToolTip = Marshal.PtrToStringUni((IntPtr)wszToolTip);
                }
                wrapToolbar.AddVolumeCheckBox(ID, strToolTip);
            }
        }
    }
    /// <summary>
    /// Longer overload that also passes Maximum, Minimum and Value. They are not range-checked
    /// here, so the toolbar receives them exactly as given.
    /// </summary>
    static internal void AddVolumeCheckBox(CWrapToolbarWPF *e, int ID, char* wszToolTip, double Maximum, double Minimum, double Value)
    {
        uint _handle;
        CWrapToolbarSource appWindow;
        string strToolTip;

        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            appWindow = (CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)_handle);
            if (null != appWindow)
            {
                WrapToolbar wrapToolbar = appWindow.RootVisual as WrapToolbar;
                strToolTip = string.Empty;
                if (null != wszToolTip)
                {
                    strToolTip = Marshal.PtrToStringUni((IntPtr)wszToolTip);
                }
                wrapToolbar.AddVolumeCheckBox(ID, strToolTip, Maximum, Minimum, Value);
            }
        }
    }
    /// <summary>
    /// Adds a two-state check box with its own image and tooltip for each state. The four strings
    /// follow the same null-to-empty rule as AddButtonOneGraphic, and nChecked becomes a
    /// three-state value.
    /// </summary>
    static internal void AddCheckBoxTwoGraphic(CWrapToolbarWPF *e, int ID, char* wszCheckedGraphic, char* wszUncheckedGraphic, char* wszCheckedTooltip, char* wszUncheckedTooltip, int nChecked)
    {
        uint _handle;
        CWrapToolbarSource appWindow;
        string strCheckedGraphic, strUncheckedGraphic, strCheckedTooltip, strUncheckedTooltip;
        // Starts as null, the third state, and stays null unless nChecked is exactly 0 or 1.
        bool? Checked = new bool?();
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {

            appWindow = (CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)_handle);
            if (null != appWindow)
            {
                WrapToolbar wrapToolbar = appWindow.RootVisual as WrapToolbar;
                strCheckedGraphic = string.Empty;
                if (null != wszCheckedGraphic)
                {
                    strCheckedGraphic = Marshal.PtrToStringUni((IntPtr)wszCheckedGraphic);
                }
                strUncheckedGraphic = string.Empty;
                if (null != wszUncheckedGraphic)
                {
                    strUncheckedGraphic = Marshal.PtrToStringUni((IntPtr)wszUncheckedGraphic);
                }
                strCheckedTooltip = string.Empty;
                if (null != wszCheckedTooltip)
                {
                    strCheckedTooltip = Marshal.PtrToStringUni((IntPtr)wszCheckedTooltip);
                }
                strUncheckedTooltip = string.Empty;
                if (null != wszUncheckedTooltip)
                {
                    strUncheckedTooltip = Marshal.PtrToStringUni((IntPtr)wszUncheckedTooltip);
                }
                // Only 1 gives true and only 0 gives false. For example, an nChecked of 2 or -1
                // leaves Checked null.
                if(1 == nChecked)
                {
                    Checked = true;
                }
                else if(0 == nChecked)
                {
                    Checked = false;
                }
                // The strings are passed in native parameter order: checked graphic, unchecked
                // graphic, checked tooltip, unchecked tooltip.
                wrapToolbar.AddCheckBoxTwoGraphic(ID, strCheckedGraphic, strUncheckedGraphic, strCheckedTooltip, strUncheckedTooltip, Checked);
            }
        }
    }
    /// <summary>
    /// Wraps the native window pointer hWnd in an IntPtr and hands it to the toolbar's
    /// SetMessageReceiver. A null hWnd becomes IntPtr.Zero.
    /// </summary>
    static internal void SetMessageReceiver(CWrapToolbarWPF *e, HWND__ *hWnd)
    {
        uint _handle;
        CWrapToolbarSource appWindow;
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            appWindow = (CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)_handle);
            if (null != appWindow)
            {
                WrapToolbar wrapToolbar = appWindow.RootVisual as WrapToolbar;
                IntPtr wParam = new IntPtr(hWnd);
                wrapToolbar.SetMessageReceiver(wParam);
            }
        }
    }
    /// <summary>
    /// Updates the WPF control first and then shows the Win32 host window. Both steps run only when
    /// the source is found.
    /// </summary>
    static internal void ShowControl(CWrapToolbarWPF *e)
    {
        uint _handle;
        CWrapToolbarSource appWindow;
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            appWindow = (CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)_handle);
            if (null != appWindow)
            {
                WrapToolbar wrapToolbar = appWindow.RootVisual as WrapToolbar;
                wrapToolbar.ShowControl();
                // The handle slot at byte 4 is reread as a window pointer. The Win32 show command
                // 1 activates and displays the window.
                ShowWindow(*((HWND__ **)((byte *)e + 4)), 1);
            }
        }
    }
    /// <summary>
    /// Unlike ShowControl, this hides the host window whenever the handle is non-zero, even if no
    /// WPF source is found for it. Only the control update depends on finding the source.
    /// </summary>
    static internal void HideControl(CWrapToolbarWPF *e)
    {
        uint _handle;
        CWrapToolbarSource appWindow;
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {

            appWindow = (CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)_handle);
            if (null != appWindow)
            {
                WrapToolbar wrapToolbar = appWindow.RootVisual as WrapToolbar;
                wrapToolbar.HideControl();
            }
            // Command 0 hides the window.
            ShowWindow(*((HWND__ **)((byte *)e + 4)), 0);
        }
    }
    /// <summary>
    /// Forwards the ID and the converted three-state value to the toolbar's SetCheckBoxValue.
    /// </summary>
    static internal void SetCheckBoxValue(CWrapToolbarWPF *e, int ID, int nChecked)
    {
        uint _handle;
        CWrapToolbarSource appWindow;
        bool? Checked = new bool?();
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {

            appWindow = (CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)_handle);
            if (null != appWindow)
            {
                WrapToolbar wrapToolbar = appWindow.RootVisual as WrapToolbar;
                // Same mapping as AddCheckBoxTwoGraphic: 1 gives true, 0 gives false, and any other value gives null.
                if(1 == nChecked)
                {
                    Checked = true;
                }
                else if(0 == nChecked)
                {
                    Checked = false;
                }
                wrapToolbar.SetCheckBoxValue(ID, Checked);
            }
        }
    }
    /// <summary>
    /// Forwards the ID and the converted three-state value to the toolbar's SetVolumeCheckBoxValue.
    /// </summary>
    static internal void SetVolumeCheckBoxValue(CWrapToolbarWPF *e, int ID, int nChecked)
    {
        uint _handle;
        CWrapToolbarSource appWindow;
        bool? Checked = new bool?();
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {

            appWindow = (CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)_handle);
            if (null != appWindow)
            {
                WrapToolbar wrapToolbar = appWindow.RootVisual as WrapToolbar;
                // Same mapping as AddCheckBoxTwoGraphic: 1 gives true, 0 gives false, and any other value gives null.
                if (1 == nChecked)
                {
                    Checked = true;
                }
                else if (0 == nChecked)
                {
                    Checked = false;
                }
                wrapToolbar.SetVolumeCheckBoxValue(ID, Checked);
            }
        }
    }
    /// <summary>
    /// nVolume is passed through as an int, with no scaling or range check here.
    /// </summary>
    static internal void SetVolume(CWrapToolbarWPF *e, int ID, int nVolume)
    {
        uint _handle;
        CWrapToolbarSource appWindow;
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {

            appWindow = (CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)_handle);
            if (null != appWindow)
            {
                WrapToolbar wrapToolbar = appWindow.RootVisual as WrapToolbar;
                wrapToolbar.SetVolume(ID, nVolume);
            }
        }
    }
    /// <summary>
    /// isEnabled is marshalled as a single byte, so the native caller supplies a one-byte boolean.
    /// The value is forwarded unchanged.
    /// </summary>
    static internal void EnabledObject(CWrapToolbarWPF *e, int ID, [MarshalAs(UnmanagedType.U1)] bool isEnabled)
    {
        uint _handle;
        CWrapToolbarSource appWindow;
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {

            appWindow = (CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)_handle);
            if (null != appWindow)
            {
                WrapToolbar wrapToolbar = appWindow.RootVisual as WrapToolbar;
                wrapToolbar.EnabledObject(ID, isEnabled);
            }
        }
        return;
    }
    /// <summary>
    /// Copies the three 32-bit slots at bytes 4 to 15 from source into e, the window handle among
    /// them, and returns e. The first slot of e is left unchanged. Afterwards both objects refer to
    /// the same hosted window.
    /// </summary>
    static internal CLinearButtonWPF *Assign(CLinearButtonWPF *e, CLinearButtonWPF *source)
    {
        *((uint *)e + 1) = *((uint *)source + 1);
        *((uint *)e + 2) = *((uint *)source + 2);
        *((uint *)e + 3) = *((uint *)source + 3);
        return e;
    }
    /// <summary>
    /// Finds the window through a plain HwndSource and acts only when its root visual is a
    /// LinearColorButton. ToColor turns the native value into a WPF Color.
    /// </summary>
    static internal void SetBackColor(CLinearButtonWPF *e, uint crColor)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        LinearColorButton functionButton;
        System.Windows.Media.Color Convertcolor;
        // Uses the same handle slot as the toolbar methods. A zero handle leaves the button's
        // colour as it was.
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            // The as-cast yields null when the hosted window's root is another control, and the
            // colour is then left alone.
            functionButton = appWindow.RootVisual as LinearColorButton;
            if (null != functionButton)
            {
                Convertcolor = ToColor(crColor);
                functionButton.BackColor = Convertcolor;
            }
        }
        return;
    }

    /// <summary>
    /// Sets the foreground colour. The conversion step is the same as in SetBackColor.
    /// </summary>
    static internal void SetForeColor(CLinearButtonWPF *e, uint crColor)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        LinearColorButton functionButton;
        System.Windows.Media.Color Convertcolor;
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            functionButton = appWindow.RootVisual as LinearColorButton;
            if (null != functionButton)
            {
                Convertcolor = ToColor(crColor);
                functionButton.ForeColor = Convertcolor;
            }
        }
        return;
    }

    /// <summary>
    /// Stores nID on the button, and GetID reads it back from the same property.
    /// </summary>
    static internal void SetID(CLinearButtonWPF *e, int nID)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        LinearColorButton functionButton;

        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            functionButton = appWindow.RootVisual as LinearColorButton;
            if (null != functionButton)
            {
                functionButton.ID = nID;
            }
        }
    }

    /// <summary>
    /// Returns 0 when there is no handle or the root visual is not a LinearColorButton. A stored ID
    /// of 0 therefore looks the same as a missing button.
    /// </summary>
    static internal int GetID(CLinearButtonWPF *e)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        LinearColorButton functionButton;
        int nID = 0;
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            functionButton = appWindow.RootVisual as LinearColorButton;
            if (null != functionButton)
            {
                nID = functionButton.ID;
            }
        }
        return nID;
    }

    /// <summary>
    /// Replaces the button's Text with the UTF-16 string at lpszText, read up to its terminator.
    /// </summary>
    static internal void SetText(CLinearButtonWPF *e, char *lpszText)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        LinearColorButton functionButton;
        string strText;

        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            functionButton = appWindow.RootVisual as LinearColorButton;
            if (null != functionButton)
            {
                strText = Marshal.PtrToStringUni((IntPtr)lpszText);
                functionButton.Text = strText;
            }
        }
    }
      
    /// <summary>
    /// Copies only the handle slot at bytes 4 to 7 from source into e and returns e. The other
    /// slots of e are untouched, and both wrappers then address the same hosted window.
    /// </summary>
    static internal CTextBoxWPF *Assign(CTextBoxWPF *e, CTextBoxWPF *source)
    {
        *((uint *)e + 1) = *((uint *)source + 1);
        return e;
    }

    //取文字

    static internal unsafe void GetText(CTextBoxWPF *e, char *pText, int nLen)
    {
        // Copies the text box's text into the caller's buffer pText, which holds nLen characters.
        // Nothing is written when pText is null, when nLen is 1 or less, or when the window or
        // text box is missing; the buffer then keeps its old contents.
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        WPFComponent.TextBox textBox;

        string szText;
        if (null != pText && nLen > 1)
        {
            _handle = *((uint *)((byte *)e + 4));
            if (0 != _handle)
            {
                wHandle = new IntPtr(_handle);
                appWindow = HwndSource.FromHwnd(wHandle);
                textBox = appWindow.RootVisual as WPFComponent.TextBox;
                if (null != textBox)
                {
                    szText = textBox.Text;
                    // Keeps at most nLen - 1 characters. With nLen 10, a 10-character text is cut
                    // to its first 9 characters, while a 9-character text passes whole.
                    if (szText.Length >= nLen)
                    {
                        szText = szText.Substring(0, nLen - 1);
                    }
                    CopyToBuffer(szText, pText);
                }
            }
        }
        return;
    }
    

    //writer text

    static internal unsafe void SetText(CTextBoxWPF *e, char *pText)
    {
        // A null pText leaves the text box unchanged. An empty string is written only when pText
        // points at a zero terminator.
        if (null != pText)
        {
            uint _handle;
            IntPtr wHandle;
            HwndSource appWindow;
            WPFComponent.TextBox textBox;

            _handle = *((uint *)((byte *)e + 4));
            if( 0 != _handle)
            {
                wHandle = new IntPtr(_handle);
                appWindow = HwndSource.FromHwnd(wHandle);
                textBox = appWindow.RootVisual as WPFComponent.TextBox;
                if (null != textBox)
                {
                    string szText = Marshal.PtrToStringUni((IntPtr)pText);
                    textBox.Text = szText;
                }
            }
        }
    }

    // set clear pic for normal
    static internal unsafe void SetNormalClearPic(CTextBoxWPF *e, HBITMAP__ *hBitmap)
    {
        // A non-null bitmap handle is converted with ToWPFBitmap and becomes NormalClearPic. A
        // null handle removes the picture by setting the property to null.
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        WPFComponent.TextBox textBox;

        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            textBox = appWindow.RootVisual as WPFComponent.TextBox;
            if (null != textBox)
            {
                if (null != hBitmap)
                {
                    System.Windows.Media.Imaging.BitmapSource bmp = ToWPFBitmap(hBitmap, 0);
                    textBox.NormalClearPic = bmp;
                }
                else
                {
                    textBox.NormalClearPic = null;
                }
            }
        }
    }

    // set clear pic for hot
    static internal unsafe void SetHotClearPic(CTextBoxWPF *e, HBITMAP__ *hBitmap)
    {
        // Works like SetNormalClearPic but sets HotClearPic. A null handle clears it, and any
        // other handle is converted with ToWPFBitmap.
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        WPFComponent.TextBox textBox;

        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            textBox = appWindow.RootVisual as WPFComponent.TextBox;
            if (null != textBox)
            {
                if (null != hBitmap)
                {
                    System.Windows.Media.Imaging.BitmapSource bmp = ToWPFBitmap(hBitmap, 0);
                    textBox.HotClearPic = bmp;
                }
                else
                {
                    textBox.HotClearPic = null;
                }
            }
        }
    }

    /// <summary>
    /// Maps the native code to a content alignment. 0 gives Top, 8 gives Bottom, and every other
    /// value, such as 4 or -1, gives Center.
    /// </summary>
    static internal unsafe void SetVerticalAlignment(CTextBoxWPF *e, int iAlignment)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        WPFComponent.TextBox textBox;
        System.Windows.VerticalAlignment alignment;

        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            textBox = appWindow.RootVisual as WPFComponent.TextBox;
            if (null != textBox)
            {
                // Center is the default for any value that the checks below do not match.
                alignment = System.Windows.VerticalAlignment.Center;
                if (0 == iAlignment)
                {
                    alignment = System.Windows.VerticalAlignment.Top;
                }
                else if (8 == iAlignment)
                {
                    alignment = System.Windows.VerticalAlignment.Bottom;
                }
                textBox.VerticalContentAlignment = alignment;
            }
        }
    }

     
    /// <summary>
    /// Same as the text box Assign: only the handle slot at bytes 4 to 7 is copied into e, and e is
    /// returned.
    /// </summary>
    static internal CTextListViewWPF *Assign(CTextListViewWPF *e, CTextListViewWPF *source)
    {
        *((uint *)e + 1) = *((uint *)source + 1);
        return e;
    }

    /// <summary>
    /// Reads the header text up to its terminator and passes it with dWidth to the list view's
    /// AddColumn.
    /// </summary>
    static internal void AddColumn(CTextListViewWPF *e, char *wszText, double dWidth)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        TextListView textListView;
        string Text = null;

        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            // Every list view method uses this cast and quietly does nothing when the root visual
            // is some other control.
            textListView = appWindow.RootVisual as TextListView;
            if (null != textListView)
            {
                Text = Marshal.PtrToStringUni((IntPtr)wszText);
                textListView.AddColumn(Text, dWidth);
            }
        }
    }

    /// <summary>
    /// nIndex and dWidth are forwarded unchanged, with no bounds check on nIndex in this method.
    /// </summary>
    static internal void ModifyColumnWidth(CTextListViewWPF *e, int nIndex, double dWidth)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        TextListView textListView;

        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            textListView = appWindow.RootVisual as TextListView;
            if (null != textListView)
            {
                textListView.ModifyColumnWidth(nIndex, dWidth);
            }
        }
    }

    /// <summary>
    /// Sets HeaderHeight directly as a property, with the value unchanged.
    /// </summary>
    static internal void SetHeaderHeight(CTextListViewWPF *e, double dHeight)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        TextListView textListView;

        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            textListView = appWindow.RootVisual as TextListView;
            if (null != textListView)
            {
                textListView.HeaderHeight = dHeight;
            }
        }
    }

    /// <summary>
    /// Works like SetHeaderHeight but sets CellHeight.
    /// </summary>
    static internal void SetCellHeight(CTextListViewWPF *e, double dHeight)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        TextListView textListView;

        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            textListView = appWindow.RootVisual as TextListView;
            if (null != textListView)
            {
                textListView.CellHeight = dHeight;
            }
        }

        return;
    }

    /// <summary>
    /// Builds a SolidColorBrush from crColor through GetColorFromUIntIgnoreAlpha and assigns it to
    /// HeaderBackground. Unlike the button colours, this passes a brush rather than a Color.
    /// </summary>
    static internal unsafe void SetHeaderBackground(CTextListViewWPF *e, uint crColor)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        TextListView textListView;

        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            textListView = appWindow.RootVisual as TextListView;
            if (null != textListView)
            {
                SolidColorBrush background = GetColorFromUIntIgnoreAlpha(crColor);
                textListView.HeaderBackground = background;
            }
        }
    }

    /// <summary>
    /// Writes one cell at row nRow and column nCol. A null pData skips the call entirely, while a
    /// pData pointing at a zero terminator passes an empty string.
    /// </summary>
    static internal unsafe void SetData(CTextListViewWPF *e, int nRow, int nCol, char *pData)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        TextListView textListView;
        string szData;

        if (null != pData)
        {
            _handle = *((uint *)((byte *)e + 4));
            if (0 != _handle)
            {
                wHandle = new IntPtr(_handle);
                appWindow = HwndSource.FromHwnd(wHandle);
                textListView = appWindow.RootVisual as TextListView;
                if (null != textListView)
                {
                    szData = Marshal.PtrToStringUni((IntPtr)pData);

                    textListView.SetData(nRow, nCol, szData);
                }
            }
        }
    }

    /// <summary>
    /// Takes no arguments beyond the wrapper and forwards to the list view's ClearData.
    /// </summary>
    static internal void ClearData(CTextListViewWPF *e)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        TextListView textListView;
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            textListView = appWindow.RootVisual as TextListView;
            if (null != textListView)
            {
                textListView.ClearData();
            }
        }
    }

    /// <summary>
    /// nIndex is passed unchanged to the list view's DeleteData.
    /// </summary>
    static internal void DeleteData(CTextListViewWPF *e, int nIndex)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        TextListView textListView;
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            textListView = appWindow.RootVisual as TextListView;
            if (null != textListView)
            {
                textListView.DeleteData(nIndex);
            }
        }
        return;
    }
    
    /// <summary>
    /// Same as the text box Assign: only the handle slot at bytes 4 to 7 is copied into e, and e is
    /// returned.
    /// </summary>
    static internal CTimePickerWPF *Assign(CTimePickerWPF *e, CTimePickerWPF *source)
    {
        *((uint *)e + 1) = *((uint *)source + 1);
        return e;
    }
    
    /// <summary>
    /// A null pTime makes the call do nothing.
    /// </summary>
    static internal unsafe void SetSelectedTime(CTimePickerWPF *e, _SYSTEMTIME *pTime)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        TimePicker timePicker;

        if (null != pTime)
        {
            _handle = *((uint *)((byte *)e + 4));
            if (0 != _handle)
            {
                wHandle = new IntPtr(_handle);
                appWindow = HwndSource.FromHwnd(wHandle);
                timePicker = appWindow.RootVisual as TimePicker;
                if (null != timePicker)
                {
                    // SYSTEMTIME holds eight 16-bit fields: year, month, day of week, day, hour,
                    // minute, second and milliseconds. Milliseconds, at index 7, is not passed on.
                    ushort* pFields = (ushort*)pTime;
                    // year, month, day, hour, minute, second (day of week skipped)
                    timePicker.SetSelectedTime(pFields[0], pFields[1], pFields[3], pFields[4], pFields[5], pFields[6]);
                }
            }
        }
        return;
    }
    
    /// <summary>
    /// Shows or hides the host window with Win32 ShowWindow. 5 shows the window in its current size
    /// and position, and 0 hides it. The WPF picker itself is not changed, but the call happens
    /// only when the root visual is a TimePicker.
    /// </summary>
    static internal void SetVisible(CTimePickerWPF* e, [MarshalAs(UnmanagedType.U1)] bool bVisible)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        TimePicker timePicker;

        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            timePicker = appWindow.RootVisual as TimePicker;
            if (null != timePicker)
            {
                if(bVisible == true)
                {
                    ShowWindow(*((HWND__ **)((byte *)e + 4)), 5);
                }
                else
                {
                    ShowWindow(*((HWND__ **)((byte *)e + 4)), 0);
                }
            }
        }
        return;
    }

    /// <summary>
    /// Classic maps to Green and Blue to Blue. Every other value, Simple included, becomes Red.
    /// The result is always 0, so it cannot report a missing window or picker.
    /// </summary>
    static internal int SetSkinType(CTimePickerWPF *e, CControlWPF.SkinType skinType)
    {
        WPFComponent.Model.SkinType wpfSkinType;
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        TimePicker timePicker;


        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            timePicker = appWindow.RootVisual as TimePicker;
            if (null != timePicker)
            {
                wpfSkinType = WPFComponent.Model.SkinType.Red;
                if (CControlWPF.SkinType.Classic == skinType)
                {
                    wpfSkinType = WPFComponent.Model.SkinType.Green;
                }
                else if (CControlWPF.SkinType.Blue == skinType)
                {
                    wpfSkinType = WPFComponent.Model.SkinType.Blue;
                }
                // Only the picker's SetSkinType is called. The host window's visibility is not
                // touched here.
                timePicker.SetSkinType(wpfSkinType);
            }
        }

        return 0;
    }

    /// <summary>
    /// Same as the linear button Assign: three slots, bytes 4 to 15, are copied, and the first
    /// slot of e is kept.
    /// </summary>
    static internal CTreeViewComboBoxWPF *Assign(CTreeViewComboBoxWPF *e, CTreeViewComboBoxWPF *source)
    {
        *((uint *)e + 1) = *((uint *)source + 1);
        *((uint *)e + 2) = *((uint *)source + 2);
        *((uint *)e + 3) = *((uint *)source + 3);
        return e;
    }

    /// <summary>
    /// Node record layout as read here: Data at byte 4, Tag at 8, check state at 16, then Name at
    /// 20, ToolTip at 276 and IconUrl at 532. Each text field is 128 UTF-16 characters, which is
    /// 256 bytes, so 20 + 256 = 276 and 276 + 256 = 532. Bytes 12 to 15, which GetCheckedNodes fills with
    /// NodeType, are not read here. The result is -1 when there is no handle or no combo box;
    /// otherwise it is whatever AddNode returns.
    /// </summary>
    static internal int AddNode(CTreeViewComboBoxWPF *e, _stNodeInfo *pNodeInfo, int parentTag, int prevTag)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        TreeViewComboBox comboBox;
        int nChecked;
        WPFComponent.Model.TreeNodeInfo pInfo;
        int nTag = -1;
        byte* pNode = (byte*)pNodeInfo;

        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            // AddNode, GetCheckedCount and GetCheckedNodes all need the root visual to be a
            // TreeViewComboBox. Otherwise they return -1, -1 and false.
            comboBox = appWindow.RootVisual as TreeViewComboBox;
            if (null != comboBox)
            {
                pInfo = new WPFComponent.Model.TreeNodeInfo();
                pInfo.Tag = *(int*)(pNode + 8);
                pInfo.Data = *(int*)(pNode + 4);
            
                nChecked = *(int*)(pNode + 16);
                bool? isChecked = null;
                // Same three-state rule as the check boxes: 1 gives true, 0 gives false, and other
                // values such as 2 leave IsChecked null.
                if(1 == nChecked)
                {
                    isChecked = true;
                }
                else if( 0 == nChecked)
                {
                    isChecked = false;
                }
                pInfo.IsChecked = isChecked;
                
                // Each text field is read up to its zero terminator.
                pInfo.Name = Marshal.PtrToStringUni((IntPtr)(pNode + 20));
                // IconUrl is read before ToolTip, the reverse of their record order. Each read is
                // independent, so the order has no effect.
                pInfo.IconUrl = Marshal.PtrToStringUni((IntPtr)(pNode + 532));
                pInfo.ToolTip = Marshal.PtrToStringUni((IntPtr)(pNode + 276));
                // parentTag and prevTag are passed unchanged, and the combo box's AddNode result
                // becomes the return value.
                nTag = comboBox.AddNode(pInfo, parentTag, prevTag);
            }
        }
        return nTag;
    }

    /// <summary>
    /// Returns -1 when the control is missing, so that case stays distinct from an empty tree,
    /// which gives 0. GetCheckedNodes relies on this count to size its buffer.
    /// </summary>
    static internal int GetCheckedCount(CTreeViewComboBoxWPF *e)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        TreeViewComboBox comboBox;
        int nCount = -1;
    
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            comboBox = appWindow.RootVisual as TreeViewComboBox;
            if (null != comboBox)
            {
                // Counts the entries in TreeViewChkItems, the same list that GetCheckedNodes
                // copies from.
                nCount = comboBox.TreeViewChkItems.Count;
            }
        }
        return nCount;
    }
    
    /// <summary>
    /// The caller's buffer must hold at least as many records as GetCheckedCount reports, each 1044 bytes long.
    /// For example, 3 items need 3132 bytes, and the record for item 2 starts at byte 2088. Only
    /// Data (at 4), Tag (at 8), NodeType (at 12) and the three text fields are written. Bytes 0 to
    /// 3 and the check state at 16 are left as they were. The result is true whenever a combo box
    /// is found, even with zero items and nothing written.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool GetCheckedNodes(CTreeViewComboBoxWPF *e, _stNodeInfo *pNodeInfo)
    {
        uint _handle;
        IntPtr wHandle;
        HwndSource appWindow;
        TreeViewComboBox comboBox;
        byte *pNomalNodeInfo;
        int i;
        bool bResult = false;
    
        _handle = *((uint *)((byte *)e + 4));
        if (0 != _handle)
        {
            wHandle = new IntPtr(_handle);
            appWindow = HwndSource.FromHwnd(wHandle);
            comboBox = appWindow.RootVisual as TreeViewComboBox;
            if (null != comboBox)
            {
                  
                // The count is read from the list on each pass. The number of records written
                // therefore matches the list at copy time, not a count fetched earlier.
                for (i = 0; i < comboBox.TreeViewChkItems.Count; ++i)
                {
                    // each node record is 1044 bytes long
                    pNomalNodeInfo = (byte *)pNodeInfo + i * 1044;
                    *(int *)(pNomalNodeInfo + 4) = comboBox.TreeViewChkItems[i].Data;
                    *(int *)(pNomalNodeInfo + 8) = comboBox.TreeViewChkItems[i].Tag;
                    *(int *)(pNomalNodeInfo + 12) = comboBox.TreeViewChkItems[i].NodeType;
                    // The three text fields are written at the same offsets AddNode reads them from:
                    // Name at 20, ToolTip at 276, IconUrl at 532.
                    CopyToBuffer(comboBox.TreeViewChkItems[i].Name, (char *)(pNomalNodeInfo + 20));
                    CopyToBuffer(comboBox.TreeViewChkItems[i].ToolTip, (char *)(pNomalNodeInfo + 276));
                    CopyToBuffer(comboBox.TreeViewChkItems[i].IconUrl, (char *)(pNomalNodeInfo + 532));
                }
                bResult = true;
            }
        }
        return bResult;
    }
}
