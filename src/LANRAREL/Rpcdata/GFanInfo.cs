/*
 * Holds a long rid, an Octets name, a signed gender byte and an int time, and converts them to and
 * from an OctetsStream. marshal writes the four fields in declaration order, and unmarshal must
 * read them back in that same order and with matching types.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GFanInfo:MarshalData
    {
        public long  rid; //续玩的用户id
        public Octets  name; //用户姓名
        public sbyte  gender; //续玩人性别
        public int  time; //时间
        
        public GFanInfo()
        {
            rid = 0;
            name = new Octets();
            gender = 0;
            time = 0;

        }
        
        
        public override object Clone()
        {
            GFanInfo o = new GFanInfo();
            o.rid = rid;
            // name goes through Octets.Clone, while the three value-type fields are assigned
            // directly.
            o.name = (Octets)name.Clone();
            o.gender = gender;
            o.time = time;
            
        	return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(rid);
            os.marshal(name);
            os.marshal(gender);
            os.marshal(time);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            rid = os.unmarshal_long();
            name = os.unmarshal_Octets();
            gender = os.unmarshal_sbyte();
            time = os.unmarshal_int();
            return os;
        }
    }
}
