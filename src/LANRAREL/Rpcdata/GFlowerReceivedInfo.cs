/*
 * Carries one received-flower entry as three numbers: the sender role id as a long, and the flower
 * config id and timestamp as ints. It serializes them through an OctetsStream in a fixed field
 * order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GFlowerReceivedInfo : MarshalData
    {
        public long flower_sender_roleid; //送鲜花角色id
        public int flower_cfgid; //鲜花配置id
        public int timestamp; //时间戳

        public GFlowerReceivedInfo()
        {
            flower_sender_roleid = 0;
            flower_cfgid = 0;
            timestamp = 0;
        }


        public override object Clone()
        {
            GFlowerReceivedInfo o = new GFlowerReceivedInfo();
            o.flower_sender_roleid = flower_sender_roleid;
            o.flower_cfgid = flower_cfgid;
            o.timestamp = timestamp;
        	return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(flower_sender_roleid);
            os.marshal(flower_cfgid);
            os.marshal(timestamp);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Reads the long first and then the two ints, mirroring marshal. Swapping any two
            // reads would misplace the data for every later field.
            flower_sender_roleid = os.unmarshal_long();
            flower_cfgid = os.unmarshal_int();
            timestamp = os.unmarshal_int();
            return os;
        }
    }
}
