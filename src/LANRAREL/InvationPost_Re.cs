/*
 * Reply to an invitation post, giving the session id, a result code, the invitation type and the
 * invitee id. Unlike InvationPost, localsid comes first on the wire here, followed by retcode,
 * itype and invitee, and marshal and unmarshal keep that order.
 */
namespace LANRAREL
{
    /// <summary>
    /// InvationPost_Re
    /// 协议类型值 = 1066
    /// </summary>
    public class InvationPost_Re : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 1066;	// 协议类型

        public int localsid;
        public int retcode;
        public int itype;
        public long invitee;
        /// <summary>
        /// 构造函数
        /// </summary>
        public InvationPost_Re()
            : base(PROTOCOL_TYPE, 512, 1)
        {
            localsid = 0;
            retcode = 0;
            itype = 0;
            invitee = 0;
        }

        public override object Clone()
        {
            // All four fields are value types, so the clone shares no state with this instance.
            return new InvationPost_Re { localsid = localsid, retcode = retcode, itype = itype, invitee = invitee };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(localsid);
            os.marshal(retcode);
            os.marshal(itype);
            os.marshal(invitee);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            localsid = os.unmarshal_int();
            retcode = os.unmarshal_int();
            itype = os.unmarshal_int();
            invitee = os.unmarshal_long();
            return os;
        }
    }
}
