/*
 * Holds one challenge-letter entry: an int timestamp, a long roleid, an Octets rolename and an int
 * reserved_used1. Unlike most records here, the timestamp comes first in the stream, ahead of the
 * role id, and unmarshal follows that same order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GStageChallengeLetter:MarshalData
    {
        public int timestamp;  //时间戳
        public long roleid;    //角色id
        public Octets rolename;      //角色名字
        /// <summary>
        /// reserved_used1 defaults to zero and is always written and read, so it occupies a slot in
        /// every serialized entry.
        /// </summary>
        public int reserved_used1;
        public GStageChallengeLetter()
        {
            timestamp = 0;
            roleid = 0;
            rolename = new Octets();
            reserved_used1 = 0;
        }

        public override object Clone()
        {
            GStageChallengeLetter o = new GStageChallengeLetter();
            o.timestamp = timestamp;
            o.roleid = roleid;
            o.rolename = (Octets)rolename.Clone();
            o.reserved_used1 = reserved_used1;
            return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(timestamp);
            os.marshal(roleid);
            os.marshal(rolename);
            os.marshal(reserved_used1);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            timestamp = os.unmarshal_int();
            roleid = os.unmarshal_long();
            rolename = os.unmarshal_Octets();
            reserved_used1 = os.unmarshal_int();
            return os;
        }
    }
}
