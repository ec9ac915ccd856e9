/*
 * Reply carrying a result code, the invite player id bytes and the session id. marshal and
 * unmarshal both use the order int, Octets, int, so the variable-length bytes sit between the two
 * fixed fields.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包LineUserInviteBackRequest_Re.cs的描述:
    /// </summary>
    public class LineUserInviteBackRequest_Re : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 9010;//协议类型

        public int retcode;
        public LANRAREL.Common.Octets invite_playerid;
        public int localsid;
        /// <summary>
        /// 构造函数
        /// </summary>
        public LineUserInviteBackRequest_Re()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            retcode = 0;
            invite_playerid = new LANRAREL.Common.Octets();
            localsid = 0;
        }

        public override object Clone()
        {
            // invite_playerid is cloned through Octets.Clone, while retcode and localsid are
            // copied by value.
            return new LineUserInviteBackRequest_Re { retcode = retcode, invite_playerid = (LANRAREL.Common.Octets)invite_playerid.Clone(), localsid = localsid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(invite_playerid);
            os.marshal(localsid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            // The reader must consume the Octets fully before localsid can be read.
            retcode = os.unmarshal_int();
            invite_playerid = os.unmarshal_Octets();
            localsid = os.unmarshal_int();
            return os;
        }
    }
}
