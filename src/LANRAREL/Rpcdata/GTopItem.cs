/*
 * Represents one ranking row: role id, name, uint occupation, short oldrank, a long value, an
 * addon name and value pair, and vip_level. The eight fields are cloned individually and
 * serialized in declaration order, with the two Octets fields placed between the numbers.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GTopItem:MarshalData
    {
        public long  id; //角色id
        public Octets  name; //角色名
        /// <summary>
        /// occupation is a uint here, while GRoleBasic and GRoleInfo carry occupation as a byte, so
        /// converting back to byte needs an explicit cast.
        /// </summary>
        public uint  occupation; //职业id
        public short  oldrank; //上周排名
        public long  value; //角色数量值
        public Octets  addon_name; //附加属性名
        public int  addon_value; //附加属性值
        public int vip_level; //vip等级
        public GTopItem()
        {
            id = 0;
            name = new Octets();
            occupation = 0;
            oldrank = 0;
            value = 0;
            addon_name = new Octets();
            addon_value =0;
            vip_level =0;
        }
        
        
        public override object Clone()
        {
            GTopItem o = new GTopItem();
            o.id = id;
            o.name = (Octets)name.Clone();
            o.occupation = occupation;
            o.oldrank = oldrank;
            o.value = value;
            o.addon_name = (Octets)addon_name.Clone();
            o.addon_value = addon_value;
            o.vip_level = vip_level;
            return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(id);
            os.marshal(name);
            os.marshal(occupation);
            os.marshal(oldrank);
            os.marshal(value);
            os.marshal(addon_name);
            os.marshal(addon_value);
            os.marshal(vip_level);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            id = os.unmarshal_long();
            name = os.unmarshal_Octets();
            occupation = os.unmarshal_uint();
            oldrank = os.unmarshal_short();
            // value is read as a long, wider than the int addon_value that follows, so each must
            // keep its own read call to stay aligned with marshal.
            value = os.unmarshal_long();
            addon_name = os.unmarshal_Octets();
            addon_value = os.unmarshal_int();
            vip_level = os.unmarshal_int();
            
            return os;
        }
    }
}
