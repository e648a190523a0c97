/*
 * Holds one dropdown entry's playback, talk, preset and recording-location values as public
 * fields, with no change notification, so bound views do not refresh when they change.
 */
namespace TorriRa.BindClassDef
{
    public class ComBox_IdOrUuid
    {
        public bool bUrlModel; // url方式播放，以下三个参数播放时不用赋值，只作为url类型下拉框标识
        public int iTalkId;
        public int iPresetId;
        public int iPlaySpeed;
        public EnumDef.recLocationType enManualRecordLocation;
        public EnumDef.recLocationType enRecPlanLocation;
        public EnumDef.enTalkType enType; // 对讲选择类型
        public string szPresetName;
        public long i64PlayTime; // 录像回放起始时间
    }
}
