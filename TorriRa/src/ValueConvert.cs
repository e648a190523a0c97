/*
 * Turns enum values from EnumDef into Chinese display labels, maps pan-tilt button ids to command
 * codes, and converts between DateTime values and seconds counted from 1 January 1970. Every
 * method is a pure lookup or calculation on its argument alone: the class has no fields, so one
 * instance can serve any caller and the methods can be called in any order. Most label methods
 * start from a fallback string and overwrite it only when the switch matches, so a value outside
 * the listed cases returns that fallback and never throws.
 */
using TorriRa;
using System;
using EN = TorriRa.EnumDef;
using BIND = TorriRa.BindClassDef;

namespace TorriRa
{
    /// <summary>
    /// 数值对应表
    /// </summary>
    public class ValueConvert
    {

        /// <summary>
        /// 码流类型转换成文字
        /// </summary>
        public string StreamTypeConvert(EN.streamType enType)
        {
            // The fallback equals the TYPE_DEFAULT_STREAM label, so an unlisted stream type reads
            // the same as the default stream.
            string cvStringType = "默认码流";
            switch (enType)
            {
                case EN.streamType.TYPE_MAIN_STREAM:
                    {
                        cvStringType = "主码流";
                        break;
                    }
                case EN.streamType.TYPE_SUB_STREAM:
                    {
                        cvStringType = "子码流";
                        break;
                    }
                case EN.streamType.TYPE_DEFAULT_STREAM:
                    {
                        cvStringType = "默认码流";
                        break;
                    }
                case EN.streamType.TYPE_ERROR_STREAM:
                    {
                        cvStringType = "获取主子码流类型失败";
                        break;
                    }
            }
            return cvStringType;

        }

        /// <summary>
        /// 码流取流路径转换成文字
        /// </summary>
        public string StreamTraceTypeConvert(EN.enStreamTraceType enType)
        {
            // Any value not listed below, including one cast from an unknown integer, returns this
            // unknown-path label.
            string cvStringType = "未知取流路径";
            switch (enType)
            {
                case EN.enStreamTraceType.TRACE_CASC:
                    {
                        cvStringType = "平台级联";
                        break;
                    }
                case EN.enStreamTraceType.TRACE_DEVICE:
                    {
                        cvStringType = "直连设备";
                        break;
                    }
                case EN.enStreamTraceType.TRACE_SMS:
                    {
                        cvStringType = "过流媒体不过VAG";
                        break;
                    }
                case EN.enStreamTraceType.TRACE_SMS_CASC:
                    {
                        cvStringType = "流媒体级联不过VAG";
                        break;
                    }
                case EN.enStreamTraceType.TRACE_SMS_CASC_VAG:
                    {
                        cvStringType = "流媒体级联过VAG";
                        break;
                    }
                case EN.enStreamTraceType.TRACE_SMS_VAG:
                    {
                        cvStringType = "过流媒体过VAG";
                        break;
                    }
                case EN.enStreamTraceType.TRACE_VAG:
                    {
                        cvStringType = "单过VAG";
                        break;
                    }
                case EN.enStreamTraceType.TRACE_ERROR:
                    {
                        cvStringType = "获取取流路径失败";
                        break;
                    }
            }
            return cvStringType;

        }

        /// <summary>
        /// 云台控制转换
        /// </summary>
        public int PtzCommandConvert(int lBtnId)
        {
            // Button ids with no case below (0, 5, 14 to 16, anything above 18 or negative) return
            // -1, so callers can test for -1 before sending a command.
            int cvLbtnId = -1;
            switch (lBtnId)//根据转换
            {
                // Each case maps one button id to one command code, for example id 1 gives 25 and
                // id 17 gives 11; ids 1 to 9 map into 21 to 28 and ids 10 to 13, 17 and 18 map
                // into 11 to 16.
                case 1:
                    cvLbtnId = 25;
                    break;
                case 4:
                    cvLbtnId = 23;
                    break;
                case 7:
                    cvLbtnId = 27;
                    break;
                case 2:
                    cvLbtnId = 21;
                    break;
                case 6:
                    cvLbtnId = 24;
                    break;
                case 9:
                    cvLbtnId = 28;
                    break;
                case 3:
                    cvLbtnId = 26;
                    break;
                case 8:
                    cvLbtnId = 22;
                    break;
                case 11:
                    cvLbtnId = 13;
                    break;
                case 10:
                    cvLbtnId = 14;
                    break;
                case 13:
                    cvLbtnId = 16;
                    break;
                case 12:
                    cvLbtnId = 15;
                    break;
                case 18:
                    cvLbtnId = 12;
                    break;
                case 17:
                    cvLbtnId = 11;
                    break;

            }
            return cvLbtnId;
        }


        /// <summary>
        /// 转换时间为时间戳
        /// </summary> 
        public long DateTimeConvert(DateTime _dateTime)
        {
            // This DateTime has Kind Unspecified and no offset is applied to either value, so the
            // result counts seconds in whatever clock the argument was in; a local time gives
            // local seconds, not UTC seconds.
            System.DateTime startTime = new System.DateTime(1970, 1, 1);
            // Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds with the fraction
            // dropped; for example 1970-01-01 00:01:00.9 is 609,000,000 ticks after the epoch and
            // gives 60, and times before 1970 give negative values truncated toward zero.
            return (_dateTime.Ticks - startTime.Ticks) / 10000000;
        }

        /// <summary>
        /// 转换资源状态
        /// </summary> 
        public string ResourceStatusConvert(EN.srcStatus _status)
        {
            // Only online and offline have labels; any other status returns this empty string, so
            // callers see nothing rather than an error.
            string _str = "";
            switch (_status)
            {
                case EN.srcStatus.STATUS_ONLINE:
                    _str = "上线";
                    break;
                case EN.srcStatus.STATUS_OFFLINE:
                    _str = "离线";
                    break;
                default:
                    break;
            }
            return _str;
        }

        /// <summary>
        /// 转换资源类型
        /// </summary> 
        public string ResTypeConvert(EN.rSrcType _resType)
        {
            // Only cameras and encoders are labelled; other resource types fall through to the
            // empty string.
            string _str = "";
            switch (_resType)
            {
                case EN.rSrcType.RSRC_TYPE_CAMERA:
                    _str = "监控点";
                    break;
                case EN.rSrcType.RSRC_TYPE_ENCODER:
                    _str = "视频编码设备";
                    break;
                default:
                    break;
            }
            return _str;
        }

        /// <summary>
        /// 事件类型转换成文字
        /// </summary> 
        public string EventTypeConvert(EN.eventType _eventType)
        {
            // Unlisted event types keep this unknown-event label, unlike the status and level
            // methods that fall back to an empty string.
            string _str = "未知事件类型";
            switch (_eventType)
            {
                case EN.eventType.EVENT_TYPE_CAMERA_COVER:
                    _str = "视频遮挡报警"; break;
                case EN.eventType.EVENT_TYPE_CAMERA_LOST:
                    _str = "视频丢失报警"; break;
                case EN.eventType.EVENT_TYPE_CAMERA_MOVING:
                    _str = "移动侦测报警"; break;
                case EN.eventType.EVENT_TYPE_SMART_CROSSING:
                    _str = "穿越警界面"; break;
                case EN.eventType.EVENT_TYPE_SMART_IN:
                    _str = "进入区域"; break;
                case EN.eventType.EVENT_TYPE_SMART_OUT:
                    _str = "离开区域"; break;
                case EN.eventType.EVENT_TYPE_SMART_REGION_INVASION:
                    _str = "区域入侵"; break;
                case EN.eventType.EVENT_TYPE_SMART_DEFOCUS_ALARM:
                    _str = "虚焦报警"; break;
                case EN.eventType.EVENT_TYPE_SMART_PASSENGER_FLOW_FULL:
                    _str = "客流量满员"; break;
                case EN.eventType.EVENT_TYPE_SMART_OVERCROWDING_ALARM:
                    _str = "区域超员报警"; break;
                case EN.eventType.EVENT_TYPE_SMART_HOVER:
                    _str = "徘徊"; break;
                case EN.eventType.EVENT_TYPE_SMART_PERSON_AGGREGATION:
                    _str = "人员聚集"; break;
                case EN.eventType.EVENT_TYPE_SMART_FACE_DETECTION:
                    _str = "人脸侦测"; break;
                case EN.eventType.EVENT_TYPE_SMART_VEHICLE_DETECTION:
                    _str = "车辆侦测"; break;
                case EN.eventType.EVENT_TYPE_SMART_BLACK_LIST_DEPLOYMENT:
                    _str = "黑名单布控"; break;
                case EN.eventType.EVENT_TYPE_SMART_ILLEGAl_PARKING_ALARM:
                    _str = "违停告警"; break;
                case EN.eventType.EVENT_TYPE_SMART_FACE_BLACK_LIST_ALARM_6200FA:
                    _str = "人脸黑名单报警"; break;
                case EN.eventType.EVENT_TYPE_SMART_FACE_PICTURE_COMPARISON_ALARM:
                    // This label covers picture-comparison alarms and is kept apart from the face
                    // blacklist alarm case above, so the two event types show different text.
                    _str = "人脸比对报警(脸谱、超脑人脸黑名单报警)"; break;
                default:
                    break;
            }
            return _str;
        }

        /// <summary>
        /// 事件等级转换成文字
        /// </summary> 
        public string EventLevelConvert(EN.eventLevel _eventLevel)
        {
            // The four levels map to high, low, medium and normal labels; any other value returns
            // an empty string.
            string _str = "";
            switch (_eventLevel)
            {
                case EN.eventLevel.LEVEL_HIGH:
                    _str = "高等级事件";
                    break;
                case EN.eventLevel.LEVEL_LOW:
                    _str = "低等级事件";
                    break;
                case EN.eventLevel.LEVEL_MIDUME:
                    _str = "中等级事件";
                    break;
                case EN.eventLevel.LEVEL_NORMAL:
                    _str = "普通事件";
                    break;
                default:
                    break;
            }
            return _str;
        }

        /// <summary>
        /// 事件状态转换成文字
        /// </summary> 
        public string EventStatusConvert(EN.eventStatus _eventStatus)
        {
            // Begin, end, instant, update and pulse each get their own label; other values keep
            // this unknown-status text.
            string _str = "未知状态";
            switch (_eventStatus)
            {
                case EN.eventStatus.EVENT_STATUS_BEGIN:
                    _str = "事件开始";
                    break;
                case EN.eventStatus.EVENT_STATUS_END:
                    _str = "事件停止";
                    break;
                case EN.eventStatus.EVENT_STATUS_INSTANT:
                    _str = "瞬时事件";
                    break;
                case EN.eventStatus.EVENT_STATUS_UPDATE:
                    _str = "事件更新";

                    break;
                case EN.eventStatus.EVENT_STATUS_PULSE:
                    _str = "脉冲事件";
                    break;

                default:
                    break;
            }
            return _str;
        }

        /// <summary>
        /// 录像存储位置转换成文字
        /// </summary> 
        public string RecordLocationConvert(EN.recLocationType enType)
        {
            // Unlisted storage locations return this other-location label instead of an empty
            // string.
            string cvLocationType = "其它存储位置";
            switch (enType)
            {
                case EN.recLocationType.LOCATION_CVM:
                    {
                        cvLocationType = "云存储";
                        break;
                    }
                case EN.recLocationType.LOCATION_CVR:
                    {
                        cvLocationType = "CVR存储";
                        break;
                    }
                case EN.recLocationType.LOCATION_PCNVR:
                    {
                        cvLocationType = "PCNVR存储";
                        break;
                    }
                case EN.recLocationType.LOCATION_DEVICE:
                    {
                        cvLocationType = "设备存储";
                        break;
                    }
            }
            return cvLocationType;
        }

        /// <summary>
        /// 时间戳专本地时间
        /// </summary> 
        public string TimeStampConvert(long i64TimeStamp)
        {
            // The Unspecified epoch value is converted by the current system time zone, so the
            // start point becomes 1970-01-01 00:00 UTC in local time, using the offset in force on
            // that date.
            System.DateTime dt_2 = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // The seconds are scaled to 100 ns ticks; a timestamp larger than long.MaxValue /
            // 10,000,000 (about 922 billion seconds) does not fit in a long.
            long lTime = i64TimeStamp * 10000000;
            // A negative timestamp gives a negative span, which moves the result before 1970.
            System.TimeSpan toNow = new System.TimeSpan(lTime);
            // The span is added to the already-shifted epoch, so the offset taken at 1970 applies
            // to the whole result; ToString then formats it with the current culture, so the text
            // form depends on machine settings.
            return dt_2.Add(toNow).ToString();
        }
    }
}
