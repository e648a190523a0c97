/*
 * Bridges a native timebar object to a WPF VideoTimeBar control. Most module1_ methods follow one
 * pattern: read the native object's m_hVideoTimeBar handle, find the HwndSource hosting that
 * window, take its RootVisual as a VideoTimeBar and forward the call, or do nothing when the
 * handle is zero or the root visual is not a VideoTimeBar. Before native data reaches the control,
 * the To* helpers copy native linked lists and NUL-terminated UTF-16 strings into managed
 * RecordLabel, LaterQueryMenu and CameraRecord objects. Most int results are 1/0 flags, with
 * out-values written through caller pointers. GetCore goes the other way, from a hosted visual
 * back to the native object.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;

using WPFComponent;
using WPFComponent.Model;
using WPFComponent.VideoTimeBarData;

internal partial class Module1
{
    /// <summary>
    /// Copies a native singly linked label list into a managed list in node order, following pNext
    /// until it is null. A null head yields an empty list, never null. Only ID, nType and szLabel
    /// are read from each node.
    /// </summary>
    internal static unsafe List<RecordLabel> ToLabelList(_CameraLabelList *pLabelList)
    {
        char *pTemp;
        char *pEnd;

        List<RecordLabel> list = new List<RecordLabel>();

        if (pLabelList != null)
        {
            do 
            {
                RecordLabel temp = new RecordLabel();

                temp.ID = pLabelList->ID;           //ID
                temp.LabelInfo.Type = pLabelList->nType;

                // szLabel is scanned as NUL-terminated UTF-16. The loop reads two-byte units until
                // it meets a zero unit, so pEnd - pTemp is the character count. For example, "Cam"
                // followed by a zero unit gives 3.
                pTemp = pLabelList->szLabel;        //描述
                pEnd = pTemp;
                while (*((short*)pEnd) != 0)
                {
                    pEnd++;
                }
                // The terminator is not copied, and a label whose first unit is zero becomes an
                // empty string.
                temp.Description = new string(pLabelList->szLabel, 0, (int)(pEnd - pTemp));

                list.Add(temp);

                // The head was checked for null before the do-while, so the first pass always has
                // a node. Advancing after Add keeps the native order.
                pLabelList = pLabelList->pNext;
            } while (pLabelList != null);
        }

        return list;
    }

    /// <summary>
    /// Same walk as ToLabelList, applied to the menu list: one LaterQueryMenu per node, holding the
    /// ID and the NUL-terminated szMenu text. A null head gives an empty list.
    /// </summary>
    internal static unsafe List<LaterQueryMenu> ToMenuList(_CameraMenuList *pMenuList)
    {
        char *pTemp;
        char *pEnd;

        List<LaterQueryMenu> list = new List<LaterQueryMenu>();

        if (pMenuList != null)
        {
            do
            {
                LaterQueryMenu temp = new LaterQueryMenu();

                temp.ID = pMenuList->ID;           //ID

                pTemp = pMenuList->szMenu;        //描述
                pEnd = pTemp;
                while (*((short*)pEnd) != 0)
                {
                    pEnd++;
                }
                temp.Text = new string(pMenuList->szMenu, 0, (int)(pEnd - pTemp));

                list.Add(temp);
                pMenuList = pMenuList->pNext;
            } while (pMenuList != null);
        }

        return list;
    }


    /// <summary>
    /// Builds one CameraRecord from a native record. pRecord is dereferenced without a check, so
    /// callers must pass a non-null pointer; both module1_ callers test it first. The label and
    /// menu lists are converted by the helpers above.
    /// </summary>
    internal static unsafe CameraRecord ToCameraRecord(_CameraRecord* pRecord)
    {
        CameraRecord rec = new CameraRecord();

        rec.ID = pRecord->ID;           //ID
        // Camera is embedded in the native record, so the address of that field is passed rather
        // than a stored pointer.
        rec.Camera = ToCamera(&pRecord->Camera);             //摄像机名称
        rec.PeriodList = ToPeriodList(pRecord->pPeriodList);
        rec.RecordLabelList = ToLabelList(pRecord->pLabelList);
        rec.LaterQueryMenuList = ToMenuList(pRecord->pMenuList);

        return rec;
    }

    /// <summary>
    /// Converts the native record and appends it to the control. A null record or a missing control
    /// makes this a no-op. obj itself must be non-null, because m_hVideoTimeBar is read from it.
    /// </summary>
    internal unsafe static void module1_AddCameraRecord(CVideoTimeBarWPF* obj, _CameraRecord* pCameraRecord)
    {
        if (pCameraRecord != null)
        {
            IntPtr hwnd = new IntPtr(obj->m_hVideoTimeBar);
            if (hwnd != IntPtr.Zero)
            {
                // FromHwnd is expected to find an HwndSource for this handle; RootVisual is read
                // from its result directly.
                VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
                if (control != null)
                {
                    CameraRecord rec = ToCameraRecord(pCameraRecord);

                    control.AddCameraRecord(rec);
                }
            }
        }
    }
    /// <summary>
    /// Replaces, in place, every CameraRecordList entry whose ID equals the native record's ID. The
    /// loop does not break, so duplicate IDs are all replaced by the same new object. An unknown ID
    /// changes nothing.
    /// </summary>
    internal unsafe static void module1_UpdateCameraRecord(CVideoTimeBarWPF* obj, _CameraRecord* pCameraRecord)
    {
        if (pCameraRecord != null)
        {
            IntPtr hwnd = new IntPtr(obj->m_hVideoTimeBar);
            if (hwnd != IntPtr.Zero)
            {
                VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
                if (control != null)
                {
                    // The native record is converted once, before the search, whether or not any
                    // entry matches.
                    CameraRecord rec = ToCameraRecord(pCameraRecord);

                    // The count is read once. Assigning by index does not change the list's
                    // length, so the bound stays valid.
                    int count = control.CameraRecordList.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (control.CameraRecordList[i].ID == rec.ID)
                        {
                            control.CameraRecordList[i] = rec;
                        }
                    }
                }
            }
        }
    }

    internal unsafe static void module1_Refresh(CVideoTimeBarWPF* p)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.Refresh();
            }
        }
    }



    /// <summary>
    /// Registers a video type. GetColorFromUIntIgnoreAlpha turns crTypeColor into a brush, and
    /// tszName is read up to its zero UTF-16 unit. Both then go to AddVideoType together with the
    /// type code and the initial selection flag.
    /// </summary>
    internal unsafe static void module1_AddVideoType(CVideoTimeBarWPF* p, int nType, char* tszName, uint crTypeColor, bool bIsSelected)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {

                SolidColorBrush clrNormal = GetColorFromUIntIgnoreAlpha(crTypeColor);
                char* pTemp = tszName;
                while (*(short*)pTemp != 0)
                {
                    pTemp++;
                }
                string str = new string(tszName, 0, (int)(pTemp - tszName));
                control.AddVideoType(nType, str, clrNormal, bIsSelected);
            }
        }
    }
    /// <summary>
    /// Converts both icon handles to ImageSource with ToWPFIcon and registers the pair for the
    /// given label type.
    /// </summary>
    internal unsafe static void module1_AddLabelStyle(CVideoTimeBarWPF* p, int type, HICON__* hNormalPic, HICON__* hSelectedPic)
    {

        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                ImageSource normal = Module1.ToWPFIcon(hNormalPic);
                ImageSource selected = Module1.ToWPFIcon(hSelectedPic);
                control.AddLabelStyle(type, normal, selected);
            }
        }

    }

    internal unsafe static void module1_SetButtonEnable(CVideoTimeBarWPF* o, bool bIsEnable)
    {
        IntPtr hwnd = new IntPtr(o->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.SetButtonEnable(bIsEnable);
            }
        }
    }

    /// <summary>
    /// Returns the number of records held by the control. It returns 0 both for an empty list and
    /// when no handle or control is found.
    /// </summary>
    internal unsafe static int module1_GetCameraRecordCount(CVideoTimeBarWPF* o)
    {
        int iCount = 0;

        IntPtr hwnd = new IntPtr(o->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                iCount = control.CameraRecordList.Count;
            }
        }

        return iCount;
    }
    /// <summary>
    /// When a record is selected, writes its ID through pID and returns 1. It returns 0 and leaves
    /// *pID untouched when there is no selection, handle or control.
    /// </summary>
    internal unsafe static int module1_GetHilightCameraRecord(CVideoTimeBarWPF* o, long* pID)
    {
        int iCount = 0;

        IntPtr hwnd = new IntPtr(o->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                CameraRecord value = control.GetSelectedRecord();
                if (value != null)
                {
                    *pID = value.ID;
                    iCount = 1;
                }
            }
        }
        return iCount;
    }
    /// <summary>
    /// Deletes the first record with the given ID by passing that object to DeleteCameraRecord,
    /// then returns 1. The break stops the search, so later records with the same ID stay. A result
    /// of 0 means no match or no control.
    /// </summary>
    internal unsafe static int module1_DeleteCameraRecord(CVideoTimeBarWPF* o, long ID)
    {

        int result = 0;
        IntPtr hwnd = new IntPtr(o->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            // This method also checks CameraRecordList for null before reading its count.
            if (control != null && control.CameraRecordList != null)
            {
                int count = control.CameraRecordList.Count;
                for (int i = 0; i < count; i++)
                {
                    CameraRecord rec = control.CameraRecordList[i];
                    if (rec.ID == ID)
                    {
                        control.DeleteCameraRecord(rec);
                        result = 1;
                        break;
                    }
                }
            }
        }

        return result;

    }

    /// <summary>
    /// Hands the given native window handle to the control as its parent. The handle is not tested
    /// for zero before the lookup, so m_hVideoTimeBar must already be set.
    /// </summary>
    internal unsafe static void module1_SetParentHwnd(CVideoTimeBarWPF* o, HWND__* hWnd)
    {
        IntPtr hwnd = new IntPtr(o->m_hVideoTimeBar);
        VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
        if (control != null)
        {
            IntPtr parentHwnd = new IntPtr(hWnd);
            control.SetParentHwnd(parentHwnd);
        }

    }

    /// <summary>
    /// Reports the control's IsSync flag as 1 for true and 0 for false. It also returns 0 when no
    /// control is found.
    /// </summary>
    internal unsafe static int module1_IsSync(CVideoTimeBarWPF* p)
    {
        bool isSync = true;
        int result = 0;

        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                if (control.IsSync == isSync)
                    result = 1;
                else
                    result = 0;
            }
        }


        return result;

    }

    /// <summary>
    /// Moves the control's selected time and date to the VideoTime of the currently selected
    /// record. Without a selection nothing changes.
    /// </summary>
    internal unsafe static void module1_SetPreviewSelectedTime(CVideoTimeBarWPF* p)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                CameraRecord rec = control.GetSelectedRecord();
                if (rec != null)
                {
                    DateTime selectedTime = rec.VideoTime;
                    control.SelectedTime = selectedTime;

                    DateTime selectedDate = rec.VideoTime;
                    // SelectedDate receives only the date part, while SelectedTime keeps the full
                    // value. For example, 14:30 on some day becomes 00:00 of that same day.
                    control.SelectedDate = selectedDate.Date;
                }
            }
        }

    }
    /// <summary>
    /// Only the value 1 turns sync on; 0, 2 or any other value turns it off.
    /// </summary>
    internal unsafe static void module1_SetIsSync(CVideoTimeBarWPF* p, int BIsSync)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {

                if (1 == BIsSync)
                {
                    control.IsSync = true;
                }
                else
                {
                    control.IsSync = false;
                }
            }
        }

    }
    /**
    @brief 单双窗口操作

    @param  BIsSingle ： 单窗口：true， 双窗口：false
    */
    internal unsafe static int module1_GetWindowCount(CVideoTimeBarWPF* p, int* pBIsSingle)
    {

        // isSingle is the constant true, so the comparison below writes 1 exactly when
        // IsSingleMode is true, and 0 otherwise.
        bool isSingle = true;

        // A null out-pointer is rejected before the handle is read: the method returns 0 and
        // writes nothing.
        if (pBIsSingle == null)
        {
            return 0;
        }

        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                *pBIsSingle = (isSingle == control.IsSingleMode) ? 1 : 0;
                // A return of 1 means *pBIsSingle was written; 0 means it was not.
                return 1;
            }
        }
        return 0;
    }




    /// <summary>
    /// Uses the same mapping as module1_SetIsSync: only 1 selects single-window mode, and every
    /// other value selects dual. Returns 1 once the control is updated, or 0 when none is found.
    /// </summary>
    internal unsafe static int module1_SetWindowCount(CVideoTimeBarWPF* p, int BIsSingle)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                if (1 == BIsSingle)
                {
                    control.IsSingleMode = true;
                }
                else
                {
                    control.IsSingleMode = false;
                }
                return 1;
            }
        }
        return 0;

    }

    /**
    @brief 设置视频在时间轴上的高亮(打开时)
    */
    internal unsafe static int module1_SetVideoHighlight(CVideoTimeBarWPF* p, long lRecID)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                // The ID goes straight to SetSelectedRecord. The result is 1 whenever the control
                // exists, whether or not the ID matches a record.
                control.SetSelectedRecord(lRecID);
                return 1;
            }
        }
        return 0;

    }

    /// <summary>
    /// Converts the bitmap with ToWPFBitmap using image type 0 and hands the result to the control
    /// as its preview image.
    /// </summary>
    internal unsafe static void module1_SetPreviewImage(CVideoTimeBarWPF* p, HBITMAP__* hBitmap)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                BitmapSource bs = Module1.ToWPFBitmap(hBitmap, 0);
                control.SetPreviewImage(bs);
            }
        }
    }
    /// <summary>
    /// Stores the given native window handle, wrapped in an IntPtr, in the control's
    /// PrevParentHandle property.
    /// </summary>
    internal unsafe static void module1_SetPrevParentHandle(CVideoTimeBarWPF* p, HWND__* hWnd)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                IntPtr prevParentHandle = new IntPtr(hWnd);
                control.PrevParentHandle = prevParentHandle;
            }
        }
    }

    /// <summary>
    /// Zero is tested on the raw field rather than on an IntPtr. The host window handle is first
    /// passed to SetFocus, then the control's own Focus is called, so the native window is targeted
    /// before the WPF element inside it.
    /// </summary>
    internal unsafe static void module1_SetTimeBarFocus(CVideoTimeBarWPF* p)
    {
        if (p->m_hVideoTimeBar != 0)
        {
            SetFocus((uint)p->m_hVideoTimeBar);

            IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.Focus();
            }
        }
    }

    /// <summary>
    /// Forwards to the control's ZoomInScale; without a handle or control nothing happens.
    /// </summary>
    internal unsafe static void module1_ZoomInScale(CVideoTimeBarWPF* p)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.ZoomInScale();
            }
        }
    }
    /// <summary>
    /// Forwards to the control's ZoomOutScale; without a handle or control nothing happens.
    /// </summary>
    internal unsafe static void module1_ZoomOutScale(CVideoTimeBarWPF* p)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.ZoomOutScale();
            }
        }
    }
    /// <summary>
    /// Passes the record ID unchanged to the control's AddLabel.
    /// </summary>
    internal unsafe static void module1_AddLabel(CVideoTimeBarWPF* p, long recordId)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.AddLabel(recordId);
            }
        }
    }

    /// <summary>
    /// 设置段图片
    /// </summary>
    /// <param name="p"></param>
    /// <param name="index"></param>
    /// <param name="hBitmap"></param>
    internal unsafe static void module1_SetSegmentImage(CVideoTimeBarWPF* p, int index, HBITMAP__* hBitmap)
    {
        // Forwards to the four-argument overload with nImageType 0.
        module1_SetSegmentImage(p, index, hBitmap, 0);
    }

    /// <summary>
    /// 设置段图片
    /// </summary>
    /// <param name="p"></param>
    /// <param name="index"></param>
    /// <param name="hBitmap"></param>
    /// <param name="nImageType">
    /// 1---视频有效区
    /// 2---视频报警区
    /// 0---视频无效区
    /// </param>
    internal unsafe static void module1_SetSegmentImage(CVideoTimeBarWPF* p, int index, HBITMAP__* hBitmap, int nImageType)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        // A null bitmap is skipped before the control lookup, and a null conversion result is not
        // forwarded.
        if (hwnd != IntPtr.Zero && hBitmap != null)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                BitmapSource bs = Module1.ToWPFBitmap(hBitmap, nImageType);
                if (bs != null)
                    control.SetSegmentImage(index, bs);
            }
        }
    }

    /// <summary>
    /// Path overload: wszPath is dereferenced, so it must be non-null. It is read as NUL-terminated
    /// UTF-16, and the string goes to the control's SetSegmentImage taking a path.
    /// </summary>
    internal unsafe static void module1_SetSegmentImage(CVideoTimeBarWPF* p, int index, char* wszPath)
    {

        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                char* pTemp = wszPath;
                while (*(short*)pTemp != 0)
                {
                    pTemp++;
                }
                string path = new string(wszPath, 0, (int)(pTemp - wszPath));
                if (path != null)
                    control.SetSegmentImage(index, path);
            }
        }
    }

    /// <summary>
    /// Passes the error code to the control's ShowSegError with no mapping here.
    /// </summary>
    internal unsafe static void module1_ShowSegError(CVideoTimeBarWPF* p, int iErrCode)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.ShowSegError(iErrCode);
            }
        }
    }
    /// <summary>
    /// Passes the error code unchanged to the control's ShowErrDlg.
    /// </summary>
    internal unsafe static void module1_ShowErrDlg(CVideoTimeBarWPF* p, int iErrCode)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.ShowErrDlg(iErrCode);
            }
        }
    }


    /// <summary>
    /// Passes the error code unchanged to the control's ShowDownloadError.
    /// </summary>
    internal unsafe static void module1_ShowDownloadError(CVideoTimeBarWPF* p, int iErrCode)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.ShowDownloadError(iErrCode);
            }
        }
    }

    /// <summary>
    /// Passes the error number unchanged to the control's ShowCenterDownloadError.
    /// </summary>
    internal unsafe static void module1_ShowCenterDownloadError(CVideoTimeBarWPF* p, int errorNo)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.ShowCenterDownloadError(errorNo);
            }
        }
    }

    /// <summary>
    /// Forwards the enable and visibility flags as a pair. The video label, segment and lock button
    /// setters below use the same shape.
    /// </summary>
    internal unsafe static void module1_SetDownloadBtnStatus(CVideoTimeBarWPF* p, bool bIsEnable, bool bIsVisible)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.SetDownloadBtnStatus(bIsEnable, bIsVisible);
            }
        }
    }
    internal unsafe static void module1_SetVideoLabelBtnStatus(CVideoTimeBarWPF* p, bool bIsEnable, bool bIsVisible)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.SetVideoLabelBtnStatus(bIsEnable, bIsVisible);
            }
        }
    }
    internal unsafe static void module1_SetSegementBtnStatus(CVideoTimeBarWPF* p, bool bIsEnable, bool bIsVisible)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.SetSegementBtnStatus(bIsEnable, bIsVisible);
            }
        }
    }
    /// <summary>
    /// Forwards to the control's ClearSumRecord; without a handle or control nothing happens.
    /// </summary>
    internal unsafe static void module1_ClearSumRecord(CVideoTimeBarWPF* p)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.ClearSumRecord();
            }
        }
    }
    /// <summary>
    /// Maps the native code to a WPF Visibility: 1 gives Hidden (layout space kept), 2 gives
    /// Collapsed (no space), and 0 or any other value gives Visible.
    /// </summary>
    internal unsafe static void module1_SetLaterQuereBtnVisibility(CVideoTimeBarWPF* p, int nVisibility)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                Visibility v = Visibility.Visible;
                if (1 == nVisibility)
                {
                    v = Visibility.Hidden;
                }
                else if (2 == nVisibility)
                {
                    v = Visibility.Collapsed;
                }
                control.LaterQueryBtnVisibility = v;
            }
        }
    }
    internal unsafe static void module1_SetLockBtnStatus(CVideoTimeBarWPF* p, bool bIsEnable, bool bIsVisible)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.SetLockBtnStatus(bIsEnable, bIsVisible);
            }
        }
    }


    /// <summary>
    /// Removes the lock with the given lock ID through the control's RemoveLock.
    /// </summary>
    internal unsafe static void module1_RemoveLock(CVideoTimeBarWPF* p, long lockID)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.RemoveLock(lockID);
            }
        }
    }

    /// <summary>
    /// Takes a record ID, unlike module1_RemoveLock, which takes a lock ID, and passes it to
    /// ClearLock.
    /// </summary>
    internal unsafe static void module1_ClearLock(CVideoTimeBarWPF* p, long recordID)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.ClearLock(recordID);
            }
        }
    }


    /// <summary>
    /// Translates the native skin enum to the WPF model enum member by member. A value other than
    /// Skin1 or Skin2 falls back to default(SkinType), the member with numeric value 0. The method
    /// returns 0 on every path.
    /// </summary>
    internal unsafe static int module1_SetSkinType(CVideoTimeBarWPF* p, CControlWPF.SkinType skinType)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                WPFComponent.Model.SkinType v = default(WPFComponent.Model.SkinType);
                if (CControlWPF.SkinType.Skin1 == skinType)
                {
                    v = WPFComponent.Model.SkinType.Skin1;
                }
                else if (CControlWPF.SkinType.Skin2 == skinType)
                {
                    v = WPFComponent.Model.SkinType.Skin2;
                }
                control.SetSkinType(v);
            }
        }

        return 0;
    }

    /// <summary>
    /// Copies the flag directly into the control's IsAsyncBtnEnabled property.
    /// </summary>
    internal unsafe static void module1_SetAsyncBtnEnabled(CVideoTimeBarWPF* p, bool bIsEnabled)
    {
        IntPtr hwnd = new IntPtr(p->m_hVideoTimeBar);
        if (hwnd != IntPtr.Zero)
        {
            VideoTimeBar control = HwndSource.FromHwnd(hwnd).RootVisual as VideoTimeBar;
            if (control != null)
            {
                control.IsAsyncBtnEnabled = bIsEnabled;
            }
        }
    }


    /// <summary>
    /// Recovers the native CVideoTimeBarWPF pointer from the GWLP_USERDATA window long of the
    /// visual's hosting HwndSource. A null obj yields a null pointer. A non-Visual obj throws at
    /// the cast, and so does a visual not hosted in an HwndSource.
    /// </summary>
    internal unsafe static CVideoTimeBarWPF* GetCore(object obj)
    {
        int core = 0;
        Visual visual = (Visual)obj;
        if (visual != null)
        {
            HwndSource source = (HwndSource)PresentationSource.FromVisual(visual);
            IntPtr pHWnd = source.Handle;
            // The window long is read as an int and only turned into a pointer at the return. The
            // stored value is used as is, so a window whose user data is 0 yields a null pointer.
            core = Module1.GetWindowLongW((HWND__*)pHWnd.ToPointer(), GWLP_USERDATA);
        }

        return (CVideoTimeBarWPF*)core;
    }
}
