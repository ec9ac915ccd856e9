/*
 * Carries a long id, an Octets name, and gender and occupation as unsigned bytes. It is cloned
 * field by field and serialized in declaration order, so marshal and unmarshal must keep id, name,
 * gender and occupation in that sequence.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GRoleBasic:MarshalData
    {
        public long  id; //用户角色唯一的id(主角色id）
        public Octets  name; //角色名称,必须用Unicode编码, 即utf-16le
        public byte  gender; //性别 0,1
        public byte  occupation; //职业 由于为了成长兼容和创建3个不同种族，特殊调整:菲拉女性的职业id并不是跟着女性列表走，而是挂在了第一个菲拉职业上
        
        public GRoleBasic()
        {
            id = 0;
            name = new Octets();
            gender = 0;
            occupation = 0;
        }
        
        
        public override object Clone()
        {
            GRoleBasic o = new GRoleBasic();
            o.id = id;
            o.name = (Octets)name.Clone();
            o.gender = gender;
            o.occupation = occupation;
        	return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(id);
            os.marshal(name);
            os.marshal(gender);
            os.marshal(occupation);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            id = os.unmarshal_long();
            name = os.unmarshal_Octets();
            // gender and occupation are both unsigned bytes here and are read with unmarshal_byte
            // to match how marshal wrote them.
            gender = os.unmarshal_byte();
            occupation = os.unmarshal_byte();
            return os;
        }
    }
}
