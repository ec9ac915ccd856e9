/*
 * Packs a short level, an Octets signature and an int server_id into an OctetsStream and back.
 * marshal and unmarshal walk the same three fields in the same order, and that shared order is
 * what keeps the layout readable.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GFriendExtraInfo : MarshalData
    {
        public short level; //玩家等级
        public Octets signature; //玩家签名
        public int server_id; //区服id
        
        
        public GFriendExtraInfo()
        {
            level = 0;
            signature = new Octets();
            server_id = 0;
        }


        public override object Clone()
        {
            GFriendExtraInfo o = new GFriendExtraInfo();
            o.level = level;
            o.signature = (Octets)signature.Clone();
            o.server_id = server_id;
            return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(level);
            os.marshal(signature);
            os.marshal(server_id);
            
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // level is read with unmarshal_short to match the short overload chosen when marshal
            // wrote it.
            level = os.unmarshal_short();
            signature = os.unmarshal_Octets();
            server_id = os.unmarshal_int();

            return os;
        }
    }
}
