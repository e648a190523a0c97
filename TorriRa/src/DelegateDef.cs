using System;

namespace TorriRa
{
    /// <summary>
    /// 平台回调函数定义
    /// </summary>
    public class DelegateDef
    {
        //报警事件回调
        public delegate void EventCallBack(IntPtr pEvent, IntPtr pUserData);

        //资源状态变更回调
        public delegate void ResourseStatusChgCallBack(IntPtr pEvent, IntPtr pUserData);

        //码流回调
        public delegate void StreamCallBack(int lPlayHandle, EnumDef.streamType enStreamType, IntPtr pArray, int iDataLen, IntPtr pUserData);

        //解码数据回调
        public delegate void DecodedDataCallBack(int lPlayHandle, IntPtr pDataArray, int iDataLen, int iWidth, int iHeight,
            int iFrameType, int iTimeStamp, IntPtr pUserData);

        //播放消息回调
        public delegate void PlayMsgCallBack(int iPlayHandle, int iMsg, IntPtr pUserData);
    }
}
