/*
 * Pairs two signed bytes, privilege_id and privilege_index. They are cloned directly and
 * serialized with the id first, then the index.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GVIPPrivilege : MarshalData
    {
        /// <summary>
        /// As an sbyte, the id can only span -128 to 127, so any identifier outside that range
        /// cannot be stored in this field.
        /// </summary>
        public sbyte privilege_id; //服务器调整成vip_privilege.xls中的id
        public sbyte privilege_index; //GVip_Privilege 服务器调整成目标类型


        public GVIPPrivilege()
        {
            privilege_id = 0;
            privilege_index = 0;
        }


        public override object Clone()
        {
            GVIPPrivilege o = new GVIPPrivilege();
            o.privilege_id = privilege_id;
            o.privilege_index = privilege_index;
            return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(privilege_id);
            os.marshal(privilege_index);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            privilege_id = os.unmarshal_sbyte();
            privilege_index = os.unmarshal_sbyte();
            return os;
        }
    }
}
