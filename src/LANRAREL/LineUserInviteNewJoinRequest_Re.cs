/*
 * Reply carrying a result code, the invite line id bytes and the session id, marshalled and
 * unmarshalled in the order int, Octets, int. This matches the layout of
 * LineUserInviteBackRequest_Re under a different type value.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包LineUserInviteNewJoinRequest_Re.cs的描述:
    /// </summary>
    public class LineUserInviteNewJoinRequest_Re : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 9013;//协议类型

        public int retcode;
        /// <summary>
        /// On unmarshal this field is replaced by the object that unmarshal_Octets returns, rather
        /// than filled in place.
        /// </summary>
        public LANRAREL.Common.Octets invite_lineid;
        public int localsid;
        /// <summary>
        /// 构造函数
        /// </summary>
        public LineUserInviteNewJoinRequest_Re()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            retcode = 0;
            invite_lineid = new LANRAREL.Common.Octets();
            localsid = 0;
        }

        public override object Clone()
        {
            // The Octets is cloned, and the two ints are copied by value.
            return new LineUserInviteNewJoinRequest_Re { retcode = retcode, invite_lineid = (LANRAREL.Common.Octets)invite_lineid.Clone(), localsid = localsid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(invite_lineid);
            os.marshal(localsid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            retcode = os.unmarshal_int();
            invite_lineid = os.unmarshal_Octets();
            localsid = os.unmarshal_int();
            return os;
        }
    }
}
