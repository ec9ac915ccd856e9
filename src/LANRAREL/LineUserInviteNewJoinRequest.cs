/*
 * Request carrying a role id, an invite line id as raw bytes and the session id. It has the same
 * long, Octets, int layout as LineUserInviteBackRequest, but uses type 9012.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包LineUserInviteNewJoinRequest.cs的描述:
    /// 主角入队请求
    /// </summary>
    public class LineUserInviteNewJoinRequest : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 9012;//协议类型

        public long roleid;
        public LANRAREL.Common.Octets invite_lineid;
        public int localsid;
        /// <summary>
        /// 构造函数
        /// </summary>
        public LineUserInviteNewJoinRequest()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            roleid = 0;
            // Starts empty so that marshal has an object to write and Clone has one to copy when
            // no id has been set.
            invite_lineid = new LANRAREL.Common.Octets();
            localsid = 0;
        }

        public override object Clone()
        {
            return new LineUserInviteNewJoinRequest { roleid = roleid, invite_lineid = (LANRAREL.Common.Octets)invite_lineid.Clone(), localsid = localsid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(invite_lineid);
            os.marshal(localsid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            roleid = os.unmarshal_long();
            invite_lineid = os.unmarshal_Octets();
            // localsid follows the variable-length id bytes and can only be reached after them.
            localsid = os.unmarshal_int();
            return os;
        }
    }
}
