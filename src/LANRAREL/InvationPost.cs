/*
 * Posts an invitation: type, inviter and invitee role ids, opaque data bytes and the session id.
 * Fields are written and read as int, long, long, Octets, int. localsid sits last, after the
 * variable-length data, so it can only be read once data has been decoded.
 */
namespace LANRAREL
{
    /// <summary>
    /// InvationPost
    /// 协议类型值 = 1065
    /// </summary>
    public class InvationPost : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 1065;	// 协议类型

        public int itype;
        public long inviter;
        public long invitee;
        public LANRAREL.Common.Octets data;
        public int localsid;
        /// <summary>
        /// 构造函数
        /// </summary>
        public InvationPost()
            : base(PROTOCOL_TYPE, 512, 1)
        {
            itype = 0;
            inviter = 0;
            invitee = 0;
            data = new LANRAREL.Common.Octets();
            localsid = 0;
        }

        public override object Clone()
        {
            // data is cloned through Octets.Clone, and the other fields are copied by value.
            return new InvationPost { itype = itype, inviter = inviter, invitee = invitee, data = (LANRAREL.Common.Octets)data.Clone(), localsid = localsid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(itype);
            os.marshal(inviter);
            os.marshal(invitee);
            os.marshal(data);
            os.marshal(localsid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            // The read order must match marshal exactly. Because inviter and invitee are both
            // longs, swapping them here would silently exchange the two ids with no decoding
            // error.
            itype = os.unmarshal_int();
            inviter = os.unmarshal_long();
            invitee = os.unmarshal_long();
            data = os.unmarshal_Octets();
            localsid = os.unmarshal_int();
            return os;
        }
    }
}
