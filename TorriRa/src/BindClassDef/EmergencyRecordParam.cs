/*
 * Two public fields: whether to record, and the recording name.
 */
namespace TorriRa.BindClassDef
{
    public class EmergencyRecordParam
    {
        public bool isNeedRecord;
        public string szRecordName;
    }
}
