/*
 * Declares the entry points of the native isms library for P/Invoke, with the default ANSI string
 * marshaling and the platform default calling convention. The functions cover init and shutdown,
 * login, event and resource-status listening with callbacks, paged and by-uuid resource queries,
 * preview, recording plan and record queries, playback control, PTZ and stream information.
 * Queries that hand back native linked lists have a matching release function. Preview and
 * playback return a play handle used by the later stop and control calls.
 */
using System;
using System.Runtime.InteropServices;

namespace TorriRa
{
    /// <summary>
    /// 平台接口函数导入。返回 0 表示成功（句柄类函数返回 -1 表示失败），失败原因由 ISMS_GetLastError 获取
    /// </summary>
    public static class InterfaceDef
    {
        /// <summary>
        /// Given without extension; on Windows the loader looks for isms.dll.
        /// </summary>
        const string DLL_NAME = "isms";

        [DllImport(DLL_NAME)]
        public static extern int ISMS_Init();

        [DllImport(DLL_NAME)]
        public static extern int ISMS_Fini();

        [DllImport(DLL_NAME)]
        public static extern int ISMS_Login(string szIp, int iPort, string szUserName, string szPassword);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_Logout();

        [DllImport(DLL_NAME)]
        public static extern int ISMS_GetLastError();

        /// <summary>
        /// The delegate passed here must stay referenced from managed code for as long as the
        /// native side may call it, or the GC can collect it.
        /// </summary>
        [DllImport(DLL_NAME)]
        public static extern int ISMS_StartListenEvent(DelegateDef.EventCallBack fnEvent, IntPtr pUserData);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_StopListenEvent();

        [DllImport(DLL_NAME)]
        public static extern int ISMS_StartListenResourceStatus(DelegateDef.ResourseStatusChgCallBack fnStatus, IntPtr pUserData);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_StopListenResourceStatus();

        /// <summary>
        /// To hold a full page the buffer needs iPageRows times Marshal.SizeOf of the record
        /// struct, so 20 stCamera rows of 320 bytes need 6400 bytes.
        /// </summary>
        [DllImport(DLL_NAME)]
        public static extern int ISMS_GetCtrlUnitInfo(ref StructDataDef.stPageReq pageReq, ref StructDataDef.stPageRsp pageRsp, IntPtr pBuffer);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_GetRegionInfo(ref StructDataDef.stPageReq pageReq, ref StructDataDef.stPageRsp pageRsp, IntPtr pBuffer);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_GetVideoDeviceInfo(ref StructDataDef.stPageReq pageReq, ref StructDataDef.stPageRsp pageRsp, IntPtr pBuffer);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_GetCameraInfo(ref StructDataDef.stPageReq pageReq, ref StructDataDef.stPageRsp pageRsp, IntPtr pBuffer);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_GetCameraInfoByUuid(string szCameraUuid, ref StructDataDef.stCamera cameraInfo);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_GetVideoDeviceInfoByUuid(string szDeviceUuid, ref StructDataDef.stDevice deviceInfo);

        /// <summary>
        /// The three delegates need the same lifetime care as the event callback; pUserData appears
        /// again as their last argument.
        /// </summary>
        [DllImport(DLL_NAME)]
        public static extern int ISMS_StartPreviewEx(string szCameraUuid, IntPtr hWnd, EnumDef.streamType enStreamType,
            DelegateDef.StreamCallBack fnStream, DelegateDef.PlayMsgCallBack fnMsg,
            DelegateDef.DecodedDataCallBack fnDecodedData, IntPtr pUserData);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_StopPreview(int iPlayHandle);

        /// <summary>
        /// The list head comes back through the ref IntPtr and is freed with
        /// ISMS_ReleaseRecordPlan; ISMS_QueryRecord and ISMS_ReleaseRecordSection pair the same
        /// way.
        /// </summary>
        [DllImport(DLL_NAME)]
        public static extern int ISMS_QueryRecordPlan(string szCameraUuid, ref IntPtr pPlanListHead);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_ReleaseRecordPlan(IntPtr pPlanListHead);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_QueryRecord(string szCameraUuid, int iRecordType, EnumDef.recLocationType enLocation,
            long i64StartTime, long i64EndTime, ref IntPtr pSectionListHead);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_ReleaseRecordSection(IntPtr pSectionListHead);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_CloseQueryRecord(int iQryHandle);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_StartPlaybackEx(int iQryHandle, IntPtr hWnd, DelegateDef.StreamCallBack fnStream,
            DelegateDef.PlayMsgCallBack fnMsg, DelegateDef.DecodedDataCallBack fnDecodedData, IntPtr pUserData);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_StopPlayback(int iPlayHandle);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_SetPlaybackSpeed(int iPlayHandle, int iSpeed);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_SeekPlayback(int iPlayHandle, long i64Time);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_PausePlayback(int iPlayHandle);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_ResumePlayback(int iPlayHandle);

        [DllImport(DLL_NAME)]
        public static extern int ISMS_PtzControl(string szCameraUuid, int iPtzCommand, int iAction, int iSpeed, int iParam);

        /// <summary>
        /// The native int result is read directly as the enum, so an unknown value appears as an
        /// unnamed enum number.
        /// </summary>
        [DllImport(DLL_NAME)]
        public static extern EnumDef.enStreamTraceType ISMS_GetStreamTraceType(string szCameraUuid);

        [DllImport(DLL_NAME)]
        public static extern EnumDef.streamType ISMS_GetStreamType(int iPlayHandle);

        /// <summary>
        /// enPlayType tells whether iPlayHandle came from preview or playback.
        /// </summary>
        [DllImport(DLL_NAME)]
        public static extern int ISMS_GetVideoDetailInfo(int iPlayHandle, ref StructDataDef.stVideoDetailInfo videoDetailInfo,
            EnumDef.enPlayType enPlayType);
    }
}
