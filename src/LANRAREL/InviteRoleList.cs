/*
 * Request for a page of roles to invite: role id, invite type, gender, dance mode, a starting
 * position and a count, plus the session id. marshal and unmarshal process these in a fixed order
 * mixing a long, two sbytes and four ints, so a type change in one method must be mirrored in the
 * other.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包InviteRoleList.cs的描述:
    /// 获取共舞的角色列表
    /// </summary>
    public class InviteRoleList : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 601;//协议类型

        public long roleid;
        public sbyte invite_type; // invite_type = 0 代表共舞
        public sbyte gender; // 性别
        public int dance_mode; // dance mode
        /// <summary>
        /// range_start and number are sent exactly as given, and nothing here rejects a negative
        /// start or count. InviteRoleList_Re returns fixed_range_start and fixed_number alongside
        /// its list.
        /// </summary>
        public int range_start;
        public int number;
        public int localsid;
        /// <summary>
        /// 构造函数
        /// </summary>
        public InviteRoleList()
            : base(PROTOCOL_TYPE, 32, 1)
        {
            roleid = 0;
            invite_type = 0;
            gender = 0;
            dance_mode = 0;
            range_start = 0;
            number = 0;
            localsid = 0;
        }

        public override object Clone()
        {
            return new InviteRoleList { roleid = roleid, invite_type = invite_type, gender = gender, dance_mode = dance_mode, range_start = range_start, number = number, localsid = localsid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(invite_type);
            os.marshal(gender);
            os.marshal(dance_mode);
            os.marshal(range_start);
            os.marshal(number);
            os.marshal(localsid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            roleid = os.unmarshal_long();
            invite_type = os.unmarshal_sbyte();
            gender = os.unmarshal_sbyte();
            dance_mode = os.unmarshal_int();
            range_start = os.unmarshal_int();
            number = os.unmarshal_int();
            localsid = os.unmarshal_int();
            return os;
        }
    }
}
