/*
 * Reply listing roles that can be invited: a result code, the echoed request parameters, an
 * adjusted range start and count, a vector of InviteRoleInfo entries, and the session id. The list
 * is the only variable-length field and sits just before localsid. unmarshal fills the
 * constructor-created vector in place with os.unmarshal, while the scalar fields are assigned from
 * typed reads. Clone copies the vector through its own Clone rather than assigning the same
 * reference.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包InviteRoleList_Re.cs的描述:
    /// </summary>
    public class InviteRoleList_Re : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 602;//协议类型

        public int retcode;
        public long roleid;
        public sbyte invite_type; // invite_type = 0 代表共舞
        public sbyte gender; // 性别
        public int dance_mode; // dance mode
        public int fixed_range_start; // 和请求对齐的number
        public int fixed_number; // 和请求对齐的number
        public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.InviteRoleInfo> invite_role_list;
        public int localsid;
        /// <summary>
        /// 构造函数
        /// </summary>
        public InviteRoleList_Re()
            : base(PROTOCOL_TYPE, 10240, 1)
        {
            retcode = 0;
            roleid = 0;
            invite_type = 0;
            gender = 0;
            dance_mode = 0;
            fixed_range_start = 0;
            fixed_number = 0;
            // Created empty so that unmarshal has an instance to fill and Clone has one to copy.
            invite_role_list = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.InviteRoleInfo>();
            localsid = 0;
        }

        public override object Clone()
        {
            return new InviteRoleList_Re { retcode = retcode, roleid = roleid, invite_type = invite_type, gender = gender, dance_mode = dance_mode, fixed_range_start = fixed_range_start, fixed_number = fixed_number, invite_role_list = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.InviteRoleInfo>)invite_role_list.Clone(), localsid = localsid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(roleid);
            os.marshal(invite_type);
            os.marshal(gender);
            os.marshal(dance_mode);
            os.marshal(fixed_range_start);
            os.marshal(fixed_number);
            os.marshal(invite_role_list);
            os.marshal(localsid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            retcode = os.unmarshal_int();
            roleid = os.unmarshal_long();
            invite_type = os.unmarshal_sbyte();
            gender = os.unmarshal_sbyte();
            dance_mode = os.unmarshal_int();
            fixed_range_start = os.unmarshal_int();
            fixed_number = os.unmarshal_int();
            // Must come after fixed_number and before localsid, matching marshal. Reading localsid
            // earlier would take bytes that belong to the list.
            os.unmarshal(invite_role_list);
            localsid = os.unmarshal_int();
            return os;
        }
    }
}
