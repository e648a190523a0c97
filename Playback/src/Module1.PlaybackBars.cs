/*
 * Connects native playback UI structs to WPF controls hosted in HwndSource windows. Each
 * forwarding method reads a window handle stored in the struct and looks up the HwndSource
 * attached to it. It then casts that source's root visual to the expected control and passes on
 * the call, turning native ints, bools and strings into managed values. A zero handle or a handle
 * with no HwndSource makes the call return without effect, except in HideControl, which still
 * hides the window. Narrow strings go through MultiByteToWideChar into a temporary buffer, wide
 * strings are measured up to their terminator, and the Assign overloads copy stored handles
 * between structs.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

internal partial class Module1
{
    // 功能: 设置播放按钮使能状态
    // 参数:CMainToolbar实例指针,使能1:使能,0:禁用
    internal static unsafe void SetPlayEnabled(Playback.CMainToolbarWPF* e, int nEnabled)
    {
        // The main toolbar is looked up through h, not hOwner. A zero value returns before any WPF
        // call is made.
        HWND__* hWnd = (HWND__*)e->h;
        if (hWnd == null)
        {
            return;
        }

        // HwndSource.FromHwnd returns null when no HwndSource wraps the handle, and the next check
        // catches that. A source of some other HwndSource type makes this cast throw
        // InvalidCastException instead.
        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hWnd);
        if (dorderixHwndSource is null)
        {
            return;
        }

        // The root visual must be a MainToolbar, or this cast throws. A null root visual passes
        // the cast but would throw at the SetPlayEnabled call below.
        WPFComponent.Playback.MainToolbar mainToolbar = (WPFComponent.Playback.MainToolbar)dorderixHwndSource.RootVisual;
        bool bEnabled = false;
        // Only exactly 1 enables. Any other value, such as 0, 2 or -1, leaves bEnabled false, so
        // nEnabled = 2 disables the button.
        if (nEnabled == 1)
        {
            bEnabled = true;
        }
    
        mainToolbar.SetPlayEnabled(bEnabled);
    }

    /// <summary>
    /// Converts a zero-terminated narrow string from code page 0 (CP_ACP, the system ANSI code
    /// page) in two passes: the first asks for the size and the second converts into a temporary
    /// wide buffer. The managed string is then built from that buffer with the length found by
    /// scanning it. An empty string comes back when the buffer cannot be obtained.
    /// </summary>
    internal static unsafe string ToManagedString(sbyte* szText, int iLen)
    {
        string result = string.Empty;
        // With a null output buffer and an output size of 0, the call only returns the needed
        // count. Because the input length is -1, that count includes the terminator, so "abc"
        // gives 4. A failed conversion returns 0.
        int nChars = MultiByteToWideChar(0u, 0u, szText, -1, null, 0);
        // This is one char more than the conversion fills, leaving room for an extra terminator at
        // index nChars. For "abc" that is 5 chars, or 10 bytes.
        int nBufferChars = nChars + 1;
        int cb;
        // If nChars + 1 has wrapped negative, cb becomes -1. As a uint that is the largest possible
        // size, so the request can never come out as a small wrapped byte count.
        if ((uint)nBufferChars <= int.MaxValue)
        {
            cb = nBufferChars * 2;
        }
        else
        {
            cb = -1;
        }
        // The byte count is cast to uint, so the -1 from the overflow branch becomes 0xFFFFFFFF
        // rather than a negative size.
        char* pBuffer = (char*)@new((uint)cb);
        if (pBuffer != null)
        {
            // When nChars is 0, the buffer holds only this terminator. The second call then asks
            // for a size again, because its output size is 0, and writes nothing, so the result is
            // an empty string.
            pBuffer[nChars] = '\0';
            // The output limit is nChars chars, so the conversion never touches index nChars.
            MultiByteToWideChar(0u, 0u, szText, -1, pBuffer, nChars);
            // Scanning to the first zero gives the length without the terminator. For "abc", pEnd
            // stops at index 3, giving 3. The do-while is guarded so that an empty buffer leaves
            // pEnd at the start and yields 0.
            char* pEnd = pBuffer;
            if (*pBuffer != 0)
            {
                do
                {
                    pEnd++;
                }
                while (*pEnd != 0);
            }

            // This calls the char* overload with the scanned length, so the terminator is not part
            // of the managed string.
            result = ToManagedString(pBuffer, (int)(pEnd - pBuffer));
            // The buffer is freed as soon as ToManagedString returns, so the string kept in result
            // must not refer to it.
            delete(pBuffer);
        }

        return result;
    }

    /// <summary>
    /// Copies hProc and hOwner into e and returns e so calls can chain. Afterwards both structs
    /// hold the same values, and nothing here releases what e held before.
    /// </summary>
    internal static unsafe Playback.CPlayTipWndWPF* Assign(Playback.CPlayTipWndWPF* e, Playback.CPlayTipWndWPF* source)
    {
        e->hProc = source->hProc;
        e->hOwner = source->hOwner;
        return e;
    }

    internal static unsafe void SetText(Playback.CPlayTipWndWPF* e, char* wszText)
    {
        // The PlayTipWnd methods all look up hOwner, not another handle field.
        HWND__* hOwner = (HWND__*)e->hOwner;
        if (hOwner == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hOwner);
        if (dorderixHwndSource is null)
        {
            return;
        }

        // A null wide pointer yields an empty string, so the tip text is cleared rather than left
        // as it was.
        string text = string.Empty;
        if (wszText != null)
        {
            char* pEnd = wszText;
            // Wide text needs no code-page conversion. It is measured up to its terminator and
            // passed with that length, so "Hi" becomes a managed string of length 2.
            if (*wszText != 0)
            {
                do
                {
                    pEnd++;
                }
                while (*pEnd != 0);
            }

            text = ToManagedString(wszText, (int)(pEnd - wszText));
        }
    
        ((WPFComponent.Playback.PlayTipWnd)dorderixHwndSource.RootVisual).SetText(text);
    }

    /// <summary>
    /// Narrow text takes the same route as the wide overload, except that ToManagedString converts
    /// it from the system ANSI code page first.
    /// </summary>
    internal static unsafe void SetText(Playback.CPlayTipWndWPF* e, sbyte* szText)
    {
        HWND__* hOwner = (HWND__*)e->hOwner;
        if (hOwner == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hOwner);
        if (dorderixHwndSource is null)
        {
            return;
        }

        string text = string.Empty;
        // A null pointer leaves the text empty and never reaches ToManagedString.
        if (szText != null)
        {
            // The byte count measured here is what reaches ToManagedString as its length argument.
            sbyte* pEnd = szText;
            if (*szText != 0)
            {
                do
                {
                    pEnd++;
                }
                while (*pEnd != 0);
            }

            text = ToManagedString(szText, (int)(pEnd - szText));
        }

        ((WPFComponent.Playback.PlayTipWnd)dorderixHwndSource.RootVisual).SetText(text);
    }

    /// <summary>
    /// False maps to Collapsed rather than Hidden, so the button gives up its layout space as well
    /// as disappearing, and the elements around it can move.
    /// </summary>
    internal static unsafe void ShowReplayButton(Playback.CPlayTipWndWPF* e, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        HWND__* hOwner = (HWND__*)e->hOwner;
        if (hOwner == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hOwner);
        if (dorderixHwndSource is null)
        {
            return;
        }

        System.Windows.Visibility visibility;
        if (bShow)
        {
            visibility = System.Windows.Visibility.Visible;
        }
        else
        {
            visibility = System.Windows.Visibility.Collapsed;
        }
    
        ((WPFComponent.Playback.PlayTipWnd)dorderixHwndSource.RootVisual).ShowReplayButton(visibility);
    }

    /// <summary>
    /// Uses the same mapping as ShowReplayButton: true is Visible, false is Collapsed.
    /// </summary>
    internal static unsafe void ShowCloseButton(Playback.CPlayTipWndWPF* e, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        HWND__* hOwner = (HWND__*)e->hOwner;
        if (hOwner == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hOwner);
        if (dorderixHwndSource is null)
        {
            return;
        }

        System.Windows.Visibility visibility;
        if (bShow)
        {
            visibility = System.Windows.Visibility.Visible;
        }
        else
        {
            visibility = System.Windows.Visibility.Collapsed;
        }
    
        ((WPFComponent.Playback.PlayTipWnd)dorderixHwndSource.RootVisual).ShowCloseButton(visibility);
    }

    /// <summary>
    /// Only hOwner is checked. A null hWnd is passed on as IntPtr.Zero rather than rejected.
    /// </summary>
    internal static unsafe void SetMessageReceiver(Playback.CPlayTipWndWPF* e, HWND__* hWnd)
    {
        HWND__* hOwner = (HWND__*)e->hOwner;
        if (hOwner == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hOwner);
        if (dorderixHwndSource is null)
        {
            return;
        }
    
        ((WPFComponent.Playback.PlayTipWnd)dorderixHwndSource.RootVisual).SetMessageReceiver((IntPtr)(void*)hWnd);
    }

    /// <summary>
    /// Copies h and hOwner and returns e. The SingleToolbar methods below read h alone.
    /// </summary>
    internal static unsafe Playback.CSingleToolbarWPF* Assign(Playback.CSingleToolbarWPF* e, Playback.CSingleToolbarWPF* source)
    {
        e->h = source->h;
        e->hOwner = source->hOwner;
        return e;
    }

    internal static unsafe void SetMessageReceiver(Playback.CSingleToolbarWPF* e, HWND__* hWnd)
    {
        // SingleToolbar methods expect a CWrapToolbarSource behind h, not a DorderixHwndSource. A
        // source of another type makes the cast throw.
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource is null)
        {
            return;
        }
    
        ((WPFComponent.Playback.SingleToolbar)cWrapToolbarSource.RootVisual).SetMessageReceiver((IntPtr)(void*)hWnd);
    }

    internal static unsafe void SetPlayChecked(Playback.CSingleToolbarWPF* e, int nChecked)
    {
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource is null)
        {
            return;
        }
    
        WPFComponent.Playback.SingleToolbar singleToolbar = (WPFComponent.Playback.SingleToolbar)cWrapToolbarSource.RootVisual;
        // This is a three-state value. For example, nChecked = -1 or 2 leaves isChecked null
        // rather than true or false.
        bool? isChecked = null;
        if (nChecked == 1)
        {
            isChecked = true;
        }
        else if (nChecked == 0)
        {
            isChecked = false;
        }

        // ID 2 is the play check box of SingleToolbar.
        singleToolbar.SetCheckBoxValue(2, isChecked);
    }

    internal static unsafe void SetPlayEnabled(Playback.CSingleToolbarWPF* e, int nEnabled)
    {
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource is null)
        {
            return;
        }
    
        WPFComponent.Playback.SingleToolbar singleToolbar = (WPFComponent.Playback.SingleToolbar)cWrapToolbarSource.RootVisual;
        // This is the same control ID 2 that SetPlayChecked sets. Only exactly 1 enables it, so 2
        // disables it.
        singleToolbar.EnabledObject(2, nEnabled == 1);
    }

    internal static unsafe void SetToolbarState(Playback.CSingleToolbarWPF* e, Playback.PBTB_PLAY_STATE* tbState)
    {
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource is null)
        {
            return;
        }
    
        WPFComponent.Playback.SingleToolbar singleToolbar = (WPFComponent.Playback.SingleToolbar)cWrapToolbarSource.RootVisual;
        // tbState must point to a readable struct, since its fields are read directly. Each int
        // flag becomes true when nonzero, so 2 or -1 count as true, unlike SetPlayEnabled where
        // only 1 does. nSpeed is copied unchanged.
        WPFComponent.Playback.PBTB_PLAY_STATE playState = new WPFComponent.Playback.PBTB_PLAY_STATE();
        playState.bOccupied = tbState->bOccupied != 0;
        playState.bPlaying = tbState->bPlaying != 0;
        playState.bCanBackward = tbState->bCanBackward != 0;
        playState.bCanBackwardByFrame = tbState->bCanBackwardByFrame != 0;
        playState.bForward = tbState->bForward != 0;
        playState.bBackward = tbState->bBackward != 0;
        playState.bPaused = tbState->bPaused != 0;
        playState.nSpeed = tbState->nSpeed;
        singleToolbar.SetToolbarState(playState);
    }

    /// <summary>
    /// Each string is converted on its own. A null graphic or tooltip becomes an empty string, so
    /// the button is still added without it.
    /// </summary>
    internal static unsafe void AddButtonOneGraphic(Playback.CSingleToolbarWPF* e, int ID, char* wszGraphic, char* wszTooltip)
    {
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource is null)
        {
            return;
        }
    
        string graphic = string.Empty;
        if (wszGraphic != null)
        {
            char* pEnd = wszGraphic;
            if (*wszGraphic != 0)
            {
                do
                {
                    pEnd++;
                }
                while (*pEnd != 0);
            }

            graphic = ToManagedString(wszGraphic, (int)(pEnd - wszGraphic));
        }
    
        string tooltip = string.Empty;
        if (wszTooltip != null)
        {
            char* pEnd = wszTooltip;
            if (*wszTooltip != 0)
            {
                do
                {
                    pEnd++;
                }
                while (*pEnd != 0);
            }

            tooltip = ToManagedString(wszTooltip, (int)(pEnd - wszTooltip));
        }
    
        ((WPFComponent.Playback.SingleToolbar)cWrapToolbarSource.RootVisual).AddButtonOneGraphic(ID, graphic, tooltip);
    }

    /// <summary>
    /// The width is passed to the SingleToolbar unchanged, with no range check here.
    /// </summary>
    internal static unsafe void ArrangeButton(Playback.CSingleToolbarWPF* e, double dWidth)
    {
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource is null)
        {
            return;
        }
    
        ((WPFComponent.Playback.SingleToolbar)cWrapToolbarSource.RootVisual).ArrangeButton(dWidth);
    }

    /// <summary>
    /// This overload takes no range values and calls the two-argument AddVolumeCheckBox on the
    /// control.
    /// </summary>
    internal static unsafe void AddVolumeCheckBox(Playback.CSingleToolbarWPF* e, int ID, char* wszToolTip)
    {
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource is null)
        {
            return;
        }

        WPFComponent.Playback.SingleToolbar singleToolbar = (WPFComponent.Playback.SingleToolbar)cWrapToolbarSource.RootVisual;
        string tooltip = string.Empty;
        if (wszToolTip != null)
        {
            char* pEnd = wszToolTip;
            if (*wszToolTip != 0)
            {
                do
                {
                    pEnd++;
                }
                while (*pEnd != 0);
            }

            tooltip = ToManagedString(wszToolTip, (int)(pEnd - wszToolTip));
        }

        singleToolbar.AddVolumeCheckBox(ID, tooltip);
    }

    /// <summary>
    /// Maximum, Minimum and Value are forwarded as given. Nothing here checks their order, so a
    /// Minimum above Maximum reaches the control unchanged.
    /// </summary>
    internal static unsafe void AddVolumeCheckBox(Playback.CSingleToolbarWPF* e, int ID, char* wszToolTip, double Maximum, double Minimum, double Value)
    {
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource is null)
        {
            return;
        }

        WPFComponent.Playback.SingleToolbar singleToolbar = (WPFComponent.Playback.SingleToolbar)cWrapToolbarSource.RootVisual;
        string tooltip = string.Empty;
        if (wszToolTip != null)
        {
            char* pEnd = wszToolTip;
            if (*wszToolTip != 0)
            {
                do
                {
                    pEnd++;
                }
                while (*pEnd != 0);
            }

            tooltip = ToManagedString(wszToolTip, (int)(pEnd - wszToolTip));
        }

        singleToolbar.AddVolumeCheckBox(ID, tooltip, Maximum, Minimum, Value);
    }

    /// <summary>
    /// Each of the four strings is measured and converted on its own, and any null pointer becomes
    /// an empty string. nChecked sets the starting state of the check box.
    /// </summary>
    internal static unsafe void AddCheckBoxTwoGraphic(Playback.CSingleToolbarWPF* e, int ID, char* wszCheckedGraphic, char* wszUncheckedGraphic, char* wszCheckedTooltip, char* wszUncheckedTooltip, int nChecked)
    {
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource is null)
        {
            return;
        }

        WPFComponent.Playback.SingleToolbar singleToolbar = (WPFComponent.Playback.SingleToolbar)cWrapToolbarSource.RootVisual;
        string checkedGraphic = string.Empty;
        if (wszCheckedGraphic != null)
        {
            char* pEnd = wszCheckedGraphic;
            if (*wszCheckedGraphic != 0)
            {
                do
                {
                    pEnd++;
                }
                while (*pEnd != 0);
            }

            checkedGraphic = ToManagedString(wszCheckedGraphic, (int)(pEnd - wszCheckedGraphic));
        }
    
        string uncheckedGraphic = string.Empty;
        if (wszUncheckedGraphic != null)
        {
            char* pEnd = wszUncheckedGraphic;
            if (*wszUncheckedGraphic != 0)
            {
                do
                {
                    pEnd++;
                }
                while (*pEnd != 0);
            }

            uncheckedGraphic = ToManagedString(wszUncheckedGraphic, (int)(pEnd - wszUncheckedGraphic));
        }
    
        string checkedTooltip = string.Empty;
        if (wszCheckedTooltip != null)
        {
            char* pEnd = wszCheckedTooltip;
            if (*wszCheckedTooltip != 0)
            {
                do
                {
                    pEnd++;
                }
                while (*pEnd != 0);
            }

            checkedTooltip = ToManagedString(wszCheckedTooltip, (int)(pEnd - wszCheckedTooltip));
        }
    
        string uncheckedTooltip = string.Empty;
        if (wszUncheckedTooltip != null)
        {
            char* pEnd = wszUncheckedTooltip;
            if (*wszUncheckedTooltip != 0)
            {
                do
                {
                    pEnd++;
                }
                while (*pEnd != 0);
            }

            uncheckedTooltip = ToManagedString(wszUncheckedTooltip, (int)(pEnd - wszUncheckedTooltip));
        }
    
        // Here nChecked = 2 gives null, not true, so only 0 and 1 give a definite starting state.
        bool? isChecked = null;
        if (nChecked == 1)
        {
            isChecked = true;
        }
        else if (nChecked == 0)
        {
            isChecked = false;
        }
    
        singleToolbar.AddCheckBoxTwoGraphic(ID, checkedGraphic, uncheckedGraphic, checkedTooltip, uncheckedTooltip, isChecked);
    }

    /// <summary>
    /// Only the pointer value is stored on the source object. Nothing here reads, copies or frees
    /// the memory it points to.
    /// </summary>
    internal static unsafe void SetCustomData(Playback.CSingleToolbarWPF* e, void* pData)
    {
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource is null)
        {
            return;
        }
    
        cWrapToolbarSource.CustomData = (IntPtr)pData;
    }

    /// <summary>
    /// When no CWrapToolbarSource is found, this returns before ShowWindow, so the native window
    /// keeps its current visibility.
    /// </summary>
    internal static unsafe void ShowControl(Playback.CSingleToolbarWPF* e)
    {
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource is null)
        {
            return;
        }
    
        ((WPFComponent.Playback.SingleToolbar)cWrapToolbarSource.RootVisual).ShowControl();
        // Command 1 is SW_SHOWNORMAL. The WPF control is told to show first, and then the native
        // window is shown.
        ShowWindow(h, 1);
    }

    /// <summary>
    /// Unlike ShowControl, this hides the native window even when no CWrapToolbarSource wraps the
    /// handle. Only a zero handle stops it.
    /// </summary>
    internal static unsafe void HideControl(Playback.CSingleToolbarWPF* e)
    {
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource != null)
        {
            ((WPFComponent.Playback.SingleToolbar)cWrapToolbarSource.RootVisual).HideControl();
        }
    
        // Command 0 is SW_HIDE. It runs whether or not the WPF control was told to hide.
        ShowWindow(h, 0);
    }

    /// <summary>
    /// Works for any control ID, where SetPlayChecked is fixed to ID 2.
    /// </summary>
    internal static unsafe void SetCheckBoxValue(Playback.CSingleToolbarWPF* e, int ID, int nChecked)
    {
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource is null)
        {
            return;
        }
    
        WPFComponent.Playback.SingleToolbar singleToolbar = (WPFComponent.Playback.SingleToolbar)cWrapToolbarSource.RootVisual;
        // This uses the same mapping as AddCheckBoxTwoGraphic: 1 is true, 0 is false, and anything else is null.
        bool? isChecked = null;
        if (nChecked == 1)
        {
            isChecked = true;
        }
        else if (nChecked == 0)
        {
            isChecked = false;
        }
    
        singleToolbar.SetCheckBoxValue(ID, isChecked);
    }

    /// <summary>
    /// Targets the volume check box by ID, using the same three-state value as SetCheckBoxValue.
    /// </summary>
    internal static unsafe void SetVolumeCheckBoxValue(Playback.CSingleToolbarWPF* e, int ID, int nChecked)
    {
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource is null)
        {
            return;
        }
    
        WPFComponent.Playback.SingleToolbar singleToolbar = (WPFComponent.Playback.SingleToolbar)cWrapToolbarSource.RootVisual;
        // This uses the same mapping as AddCheckBoxTwoGraphic: 1 is true, 0 is false, and anything else is null.
        bool? isChecked = null;
        if (nChecked == 1)
        {
            isChecked = true;
        }
        else if (nChecked == 0)
        {
            isChecked = false;
        }
    
        singleToolbar.SetVolumeCheckBoxValue(ID, isChecked);
    }

    /// <summary>
    /// The int volume is widened to double, so 75 becomes 75.0. No clamping is done here.
    /// </summary>
    internal static unsafe void SetVolume(Playback.CSingleToolbarWPF* e, int ID, int nVolume)
    {
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource is null)
        {
            return;
        }
    
        ((WPFComponent.Playback.SingleToolbar)cWrapToolbarSource.RootVisual).SetVolume(ID, (double)nVolume);
    }

    /// <summary>
    /// MarshalAs U1 makes the bool a single byte at the native boundary. The value is forwarded
    /// without change.
    /// </summary>
    internal static unsafe void EnabledObject(Playback.CSingleToolbarWPF* e, int ID, [MarshalAs(UnmanagedType.U1)] bool isEnabled)
    {
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        Playback.CWrapToolbarSource cWrapToolbarSource = (Playback.CWrapToolbarSource)HwndSource.FromHwnd((IntPtr)h);
        if (cWrapToolbarSource is null)
        {
            return;
        }
    
        ((WPFComponent.Playback.SingleToolbar)cWrapToolbarSource.RootVisual).EnabledObject(ID, isEnabled);
    }

    /// <summary>
    /// Copies h and hOwner and returns e. SetMessageReceiver below looks up hOwner.
    /// </summary>
    internal static unsafe Playback.CSplitBarWPF* Assign(Playback.CSplitBarWPF* e, Playback.CSplitBarWPF* source)
    {
        e->h = source->h;
        e->hOwner = source->hOwner;
        return e;
    }

    /// <summary>
    /// The split bar is found through hOwner, and a null hWnd is passed on as IntPtr.Zero.
    /// </summary>
    internal static unsafe void SetMessageReceiver(Playback.CSplitBarWPF* e, HWND__* hWnd)
    {
        HWND__* hOwner = (HWND__*)e->hOwner;
        if (hOwner == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hOwner);
        if (dorderixHwndSource is null)
        {
            return;
        }
    
        ((WPFComponent.Playback.SplitBar)dorderixHwndSource.RootVisual).SetMessageReceiver((IntPtr)(void*)hWnd);
    }

    /// <summary>
    /// Copies all three handle fields, h, hOwner and hOwnerWnd, and returns e.
    /// </summary>
    internal static unsafe Playback.CTitleBarWPF* Assign(Playback.CTitleBarWPF* e, Playback.CTitleBarWPF* source)
    {
        e->h = source->h;
        e->hOwner = source->hOwner;
        e->hOwnerWnd = source->hOwnerWnd;
        return e;
    }

    internal static unsafe void SetText(Playback.CTitleBarWPF* e, char* wszText)
    {
        // The title bar methods look up h, not hOwner.
        HWND__* h = (HWND__*)e->h;
        if (h == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)h);
        if (dorderixHwndSource is null)
        {
            return;
        }

        // A null pointer clears the title to an empty string.
        string text = string.Empty;
        if (wszText != null)
        {
            char* pEnd = wszText;
            if (*wszText != 0)
            {
                do
                {
                    pEnd++;
                }
                while (*pEnd != 0);
            }

            text = ToManagedString(wszText, (int)(pEnd - wszText));
        }
    
        ((WPFComponent.Playback.TitleBar)dorderixHwndSource.RootVisual).SetText(text);
    }

    /// <summary>
    /// Does the same conversion as ToManagedString, but hands the wide buffer straight to the wide
    /// SetText and frees it once that returns, so it must not keep the pointer.
    /// </summary>
    internal static unsafe void SetText(Playback.CTitleBarWPF* e, sbyte* szText)
    {
        // For "Title", this returns 6 because the count includes the terminator. The buffer then
        // gets 7 chars, or 14 bytes.
        int nChars = MultiByteToWideChar(0u, 0u, szText, -1, null, 0);
        int nBufferChars = nChars + 1;
        int cb;
        // This is the same overflow guard as in ToManagedString: a wrapped count becomes -1, so
        // the size request is as large as possible rather than small.
        if ((uint)nBufferChars <= int.MaxValue)
        {
            cb = nBufferChars * 2;
        }
        else
        {
            cb = -1;
        }
    
        // When the buffer cannot be obtained, the title is left as it was, unlike a null wide
        // pointer, which clears it.
        char* pBuffer = (char*)@new((uint)cb);
        if (pBuffer != null)
        {
            // This is set before the conversion so SetText always receives a terminated string.
            // When the first call returned 0, the text set is empty.
            pBuffer[nChars] = '\0';
            MultiByteToWideChar(0u, 0u, szText, -1, pBuffer, nChars);
            SetText(e, pBuffer);
            delete(pBuffer);
        }
    }

    /// <summary>
    /// Copies h and hOwner and returns e. The status bar methods below look up hOwner.
    /// </summary>
    internal static unsafe CWindowStatusBarWPF* Assign(CWindowStatusBarWPF* e, CWindowStatusBarWPF* source)
    {
        e->h = source->h;
        e->hOwner = source->hOwner;
        return e;
    }

    internal static unsafe void ShowCloseBtn(CWindowStatusBarWPF* e, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        // Status bar methods look up hOwner and also return early when the root visual is null.
        HWND__* hOwner = (HWND__*)e->hOwner;
        if (hOwner == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hOwner);
        if (dorderixHwndSource is null)
        {
            return;
        }

        // The cast lets a null root visual through, and this check catches it. A root visual of
        // another type still throws at the cast.
        WPFComponent.Playback.WindowStatusBar windowStatusBar = ((WPFComponent.Playback.WindowStatusBar)dorderixHwndSource.RootVisual);
        if (windowStatusBar is null)
        {
            return;
        }
    
        windowStatusBar.ShowCloseBtn(bShow);
    }

    internal static unsafe void SetRecText(CWindowStatusBarWPF* e, sbyte* szText)
    {
        HWND__* hOwner = (HWND__*)e->hOwner;
        if (hOwner == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hOwner);
        if (dorderixHwndSource is null)
        {
            return;
        }

        WPFComponent.Playback.WindowStatusBar windowStatusBar = ((WPFComponent.Playback.WindowStatusBar)dorderixHwndSource.RootVisual);
        if (windowStatusBar is null)
        {
            return;
        }
    
        // The sbyte* string constructor reads bytes up to the first zero and gives an empty string
        // for a null pointer. It does not go through MultiByteToWideChar as the SetText paths do.
        string recText = new string(szText);
        windowStatusBar.SetRecText(recText);
    }

    /// <summary>
    /// Takes a plain bool and passes it on as is, unlike the PlayTipWnd buttons, which are given a
    /// Visibility.
    /// </summary>
    internal static unsafe void SetRecLabelVisibility(CWindowStatusBarWPF* e, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        HWND__* hOwner = (HWND__*)e->hOwner;
        if (hOwner == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hOwner);
        if (dorderixHwndSource is null)
        {
            return;
        }

        WPFComponent.Playback.WindowStatusBar windowStatusBar = ((WPFComponent.Playback.WindowStatusBar)dorderixHwndSource.RootVisual);
        if (windowStatusBar is null)
        {
            return;
        }
    
        windowStatusBar.SetRecLabelVisibility(bShow);
    }

    /// <summary>
    /// Like SetRecLabelVisibility, the bool is forwarded unchanged to the status bar.
    /// </summary>
    internal static unsafe void SetSoundVisibility(CWindowStatusBarWPF* e, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        HWND__* hOwner = (HWND__*)e->hOwner;
        if (hOwner == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hOwner);
        if (dorderixHwndSource is null)
        {
            return;
        }

        WPFComponent.Playback.WindowStatusBar windowStatusBar = ((WPFComponent.Playback.WindowStatusBar)dorderixHwndSource.RootVisual);
        if (windowStatusBar is null)
        {
            return;
        }
    
        windowStatusBar.SetSoundVisibility(bShow);
    }

    /// <summary>
    /// Follows the same pattern: handle lookup, a null root visual check, then the bool is
    /// forwarded.
    /// </summary>
    internal static unsafe void SetAlarmVisible(CWindowStatusBarWPF* e, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        HWND__* hOwner = (HWND__*)e->hOwner;
        if (hOwner == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hOwner);
        if (dorderixHwndSource is null)
        {
            return;
        }

        WPFComponent.Playback.WindowStatusBar windowStatusBar = ((WPFComponent.Playback.WindowStatusBar)dorderixHwndSource.RootVisual);
        if (windowStatusBar is null)
        {
            return;
        }
    
        windowStatusBar.SetAlarmVisible(bShow);
    }

    /// <summary>
    /// Follows the same lookup chain, and the bool is forwarded unchanged.
    /// </summary>
    internal static unsafe void SetImportantVisibility(CWindowStatusBarWPF* e, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        HWND__* hOwner = (HWND__*)e->hOwner;
        if (hOwner == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hOwner);
        if (dorderixHwndSource is null)
        {
            return;
        }

        WPFComponent.Playback.WindowStatusBar windowStatusBar = ((WPFComponent.Playback.WindowStatusBar)dorderixHwndSource.RootVisual);
        if (windowStatusBar is null)
        {
            return;
        }
    
        windowStatusBar.SetImportantVisibility(bShow);
    }

    /// <summary>
    /// Follows the same lookup chain, and the bool is forwarded unchanged.
    /// </summary>
    internal static unsafe void SetRecCutVisibility(CWindowStatusBarWPF* e, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        HWND__* hOwner = (HWND__*)e->hOwner;
        if (hOwner == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hOwner);
        if (dorderixHwndSource is null)
        {
            return;
        }

        WPFComponent.Playback.WindowStatusBar windowStatusBar = ((WPFComponent.Playback.WindowStatusBar)dorderixHwndSource.RootVisual);
        if (windowStatusBar is null)
        {
            return;
        }
    
        windowStatusBar.SetRecCutVisibility(bShow);
    }

    /// <summary>
    /// Follows the same lookup chain, and the bool is forwarded unchanged.
    /// </summary>
    internal static unsafe void SetRecButtonVisibility(CWindowStatusBarWPF* e, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        HWND__* hOwner = (HWND__*)e->hOwner;
        if (hOwner == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hOwner);
        if (dorderixHwndSource is null)
        {
            return;
        }

        WPFComponent.Playback.WindowStatusBar windowStatusBar = ((WPFComponent.Playback.WindowStatusBar)dorderixHwndSource.RootVisual);
        if (windowStatusBar is null)
        {
            return;
        }
    
        windowStatusBar.SetRecButtonVisibility(bShow);
    }

    /// <summary>
    /// Only hOwner and the root visual are checked. hWnd is passed on as is, so null becomes
    /// IntPtr.Zero.
    /// </summary>
    internal static unsafe void SetMessageReceiver(CWindowStatusBarWPF* e, HWND__* hWnd)
    {
        HWND__* hOwner = (HWND__*)e->hOwner;
        if (hOwner == null)
        {
            return;
        }

        WPFComponent.Common.DorderixHwndSource dorderixHwndSource = (WPFComponent.Common.DorderixHwndSource)HwndSource.FromHwnd((IntPtr)hOwner);
        if (dorderixHwndSource is null)
        {
            return;
        }

        WPFComponent.Playback.WindowStatusBar windowStatusBar = ((WPFComponent.Playback.WindowStatusBar)dorderixHwndSource.RootVisual);
        if (windowStatusBar is null)
        {
            return;
        }
    
        windowStatusBar.SetMessageReceiver((IntPtr)(void*)hWnd);
    }

    /// <summary>
    /// Copies h alone and returns e so calls can chain.
    /// </summary>
    internal static unsafe Playback.CWrapToolbarWPF* Assign(Playback.CWrapToolbarWPF* e, Playback.CWrapToolbarWPF* source)
    {
        e->h = source->h;
        return e;
    }
}
