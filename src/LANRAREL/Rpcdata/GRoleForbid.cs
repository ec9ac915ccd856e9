/*
 * Describes one restriction entry: a byte type, int time and createtime, and an Octets reason.
 * Unlike most records here, the variable-length Octets comes last, after the numbers, and
 * unmarshal reads it in that final position to match marshal.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GRoleForbid:MarshalData
    {
        public byte  type; //交易禁止标志：0接受交易，1禁止交易
        public int  time; //交易禁止时间
        public int  createtime; //交易禁止创建时间
        public Octets  reason; //禁止交易的原因
        
        public GRoleForbid()
        {
            type = 0;
            time = 0;
            createtime = 0;
            reason = new Octets();
        }
        
        
        public override object Clone()
        {
            GRoleForbid o = new GRoleForbid();
            o.type = type;
            o.time = time;
            o.createtime = createtime;
            o.reason = (Octets)reason.Clone();
        	return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(type);
            os.marshal(time);
            os.marshal(createtime);
            os.marshal(reason);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // The read sequence byte, int, int, Octets mirrors marshal exactly. Reading reason
            // earlier would consume data meant for type and time.
            type = os.unmarshal_byte();
            time = os.unmarshal_int();
            createtime = os.unmarshal_int();
            reason = os.unmarshal_Octets();
            return os;
        }
    }
}
