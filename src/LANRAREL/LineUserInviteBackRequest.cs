/*
 * Request carrying a role id, an invite player id as raw bytes, and the session id. Fields go out
 * as long, Octets, int and come back in the same order. invite_playerid starts empty, is cloned
 * through Octets.Clone and is replaced with a new Octets on decode.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包LineUserInviteBackRequest.cs的描述:
    /// 职业反招请求
    /// </summary>
    public class LineUserInviteBackRequest : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 9009;//协议类型

        public long roleid;
        /// <summary>
        /// Held as raw bytes, with no length or format check in this class.
        /// </summary>
        public LANRAREL.Common.Octets invite_playerid;
        public int localsid;
        /// <summary>
        /// 构造函数
        /// </summary>
        public LineUserInviteBackRequest()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            roleid = 0;
            invite_playerid = new LANRAREL.Common.Octets();
            localsid = 0;
        }

        public override object Clone()
        {
            return new LineUserInviteBackRequest { roleid = roleid, invite_playerid = (LANRAREL.Common.Octets)invite_playerid.Clone(), localsid = localsid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(invite_playerid);
            os.marshal(localsid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            roleid = os.unmarshal_long();
            invite_playerid = os.unmarshal_Octets();
            localsid = os.unmarshal_int();
            return os;
        }
    }
}
