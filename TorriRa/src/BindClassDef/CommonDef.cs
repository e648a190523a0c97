/*
 * A plain record with an int id, a long id, a name and a uuid, with no change notification;
 * DisplayInfo's RecSegmentList and RecPlanList are lists of it.
 */
namespace TorriRa.BindClassDef
{
    public class CommonDef
    {
        /// <summary>
        /// Id starts at -1 and I64Id at 0, and both strings start empty rather than null.
        /// </summary>
        private int _id = -1;
        private long _i64Id = 0;
        private string _name = string.Empty;
        private string _uuid = string.Empty;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public long I64Id
        {
            get { return _i64Id; }
            set { _i64Id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Uuid
        {
            get { return _uuid; }
            set { _uuid = value; }
        }
    }
}
