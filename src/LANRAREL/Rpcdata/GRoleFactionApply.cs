/*
 * Records one faction application as a long factionid, the faction's name as Octets and an int
 * time. It moves these three fields through an OctetsStream in the same order in both directions.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GRoleFactionApply:MarshalData
    {
        public long factionid; //申请的帮派id
        public Octets factionname; //申请帮派的名字
        public int time; //申请时间
        
        public GRoleFactionApply()
        {
            factionid = 0;
            factionname = new Octets();
            time = 0;
        }
        
        
        public override object Clone()
        {
            GRoleFactionApply o = new GRoleFactionApply();
            o.factionid = factionid;
            // Only factionname goes through Clone; factionid and time are value types and are
            // assigned directly.
            o.factionname = (Octets)factionname.Clone();
            o.time = time;
        	return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(factionid);
            os.marshal(factionname);
            os.marshal(time);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            factionid = os.unmarshal_long();
            factionname = os.unmarshal_Octets();
            time = os.unmarshal_int();
            return os;
        }
    }
}
