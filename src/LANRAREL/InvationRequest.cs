/*
 * Invitation request message holding the session id, an invitation id and type, the inviter's role
 * id and opaque data bytes. marshal writes them in that order and unmarshal reads them back the
 * same way, with data replaced by a new Octets from the stream. Clone copies data through
 * Octets.Clone.
 */
namespace LANRAREL
{
    /// <summary>
    /// InvationRequest
    /// 协议类型值 = 1067
    /// </summary>
    public class InvationRequest : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 1067;	// 协议类型

        public int localsid;
        /// <summary>
        /// InvationAck also carries an int inviteid field, and nothing here checks or generates the
        /// value.
        /// </summary>
        public int inviteid;
        public int itype;
        public long inviter;
        public LANRAREL.Common.Octets data;
        /// <summary>
        /// 构造函数
        /// </summary>
        public InvationRequest()
            : base(PROTOCOL_TYPE, 512, 1)
        {
            localsid = 0;
            inviteid = 0;
            itype = 0;
            inviter = 0;
            data = new LANRAREL.Common.Octets();
        }

        public override object Clone()
        {
            return new InvationRequest { localsid = localsid, inviteid = inviteid, itype = itype, inviter = inviter, data = (LANRAREL.Common.Octets)data.Clone() };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(localsid);
            os.marshal(inviteid);
            os.marshal(itype);
            os.marshal(inviter);
            os.marshal(data);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            localsid = os.unmarshal_int();
            inviteid = os.unmarshal_int();
            itype = os.unmarshal_int();
            inviter = os.unmarshal_long();
            data = os.unmarshal_Octets();
            return os;
        }
    }
}
