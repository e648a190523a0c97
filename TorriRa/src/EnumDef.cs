/*
 * Nested enumerations for the platform interface: stream and trace types, play and
 * playback-control types, thread operation, recording location, talk type, resource status and
 * type, and event level, status and type. Most give every value explicitly, while enPlayCtrlType
 * and eventType number the rest implicitly from their first member.
 */
namespace TorriRa
{
    /// <summary>
    /// 平台枚举定义，数值与平台接口一致
    /// </summary>
    public class EnumDef
    {
        //码流类型
        public enum streamType
        {
            /// <summary>
            /// Returned by ISMS_GetStreamType; -1 marks an error.
            /// </summary>
            TYPE_ERROR_STREAM = -1,
            TYPE_MAIN_STREAM = 0,
            TYPE_SUB_STREAM = 1,
            TYPE_DEFAULT_STREAM = 2
        }

        //取流路径
        public enum enStreamTraceType
        {
            /// <summary>
            /// ISMS_GetStreamTraceType returns this type directly.
            /// </summary>
            TRACE_ERROR = -1,
            TRACE_DEVICE = 0,
            TRACE_VAG = 1,
            TRACE_SMS = 2,
            TRACE_SMS_VAG = 3,
            TRACE_CASC = 4,
            TRACE_SMS_CASC = 5,
            TRACE_SMS_CASC_VAG = 6
        }

        //播放类型
        public enum enPlayType
        {
            /// <summary>
            /// Passed to ISMS_GetVideoDetailInfo to say which kind of play handle it gets.
            /// </summary>
            PLAY_TYPE_PREVIEW = 0,
            PLAY_TYPE_PLAYBACK = 1
        }

        //回放控制类型
        public enum enPlayCtrlType
        {
            /// <summary>
            /// Implicit values follow: Speed 1, Seek 2, Resume 3, Pause 4, CloseQryHandle 5, so
            /// inserting a member shifts the later ones.
            /// </summary>
            PlayCtrl_Stop = 0,
            PlayCtrl_Speed,
            PlayCtrl_Seek,
            PlayCtrl_Resume,
            PlayCtrl_Pause,
            PlayCtrl_CloseQryHandle
        }

        //线程操作类型，默认值为预览
        public enum enThreadOperType
        {
            OPER_PREVIEW = 0,
            OPER_PLAYBACK = 1
        }

        //录像存储位置
        public enum recLocationType
        {
            /// <summary>
            /// Used by ISMS_QueryRecord and stRecPlan.enLocation.
            /// </summary>
            LOCATION_DEVICE = 0,
            LOCATION_PCNVR = 1,
            LOCATION_CVR = 2,
            LOCATION_CVM = 3
        }

        //对讲类型
        public enum enTalkType
        {
            TALK_DEVICE = 0,
            TALK_CHANNEL = 1
        }

        //资源状态
        public enum srcStatus
        {
            /// <summary>
            /// 0 is offline, so a default srcStatus reads as offline.
            /// </summary>
            STATUS_OFFLINE = 0,
            STATUS_ONLINE = 1
        }

        //资源类型
        public enum rSrcType
        {
            RSRC_TYPE_ENCODER = 0,
            RSRC_TYPE_CAMERA = 1
        }

        //事件等级
        public enum eventLevel
        {
            LEVEL_NORMAL = 0,
            LEVEL_LOW = 1,
            LEVEL_MIDUME = 2,
            LEVEL_HIGH = 3
        }

        //事件状态
        public enum eventStatus
        {
            EVENT_STATUS_INSTANT = 0,
            EVENT_STATUS_BEGIN = 1,
            EVENT_STATUS_END = 2,
            EVENT_STATUS_UPDATE = 3,
            EVENT_STATUS_PULSE = 4
        }

        //事件类型
        public enum eventType
        {
            /// <summary>
            /// Numbering starts at 1, so the last member is 18 and 0, the default value, names no
            /// member.
            /// </summary>
            EVENT_TYPE_CAMERA_MOVING = 1,
            EVENT_TYPE_CAMERA_COVER,
            EVENT_TYPE_CAMERA_LOST,
            EVENT_TYPE_SMART_CROSSING,
            EVENT_TYPE_SMART_IN,
            EVENT_TYPE_SMART_OUT,
            EVENT_TYPE_SMART_REGION_INVASION,
            EVENT_TYPE_SMART_DEFOCUS_ALARM,
            EVENT_TYPE_SMART_PASSENGER_FLOW_FULL,
            EVENT_TYPE_SMART_OVERCROWDING_ALARM,
            EVENT_TYPE_SMART_HOVER,
            EVENT_TYPE_SMART_PERSON_AGGREGATION,
            EVENT_TYPE_SMART_FACE_DETECTION,
            EVENT_TYPE_SMART_VEHICLE_DETECTION,
            EVENT_TYPE_SMART_BLACK_LIST_DEPLOYMENT,
            EVENT_TYPE_SMART_ILLEGAl_PARKING_ALARM,
            EVENT_TYPE_SMART_FACE_BLACK_LIST_ALARM_6200FA,
            EVENT_TYPE_SMART_FACE_PICTURE_COMPARISON_ALARM
        }
    }
}
