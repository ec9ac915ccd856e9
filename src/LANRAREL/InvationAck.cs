/*
 * Acknowledgement for an invitation, carrying an ack code, invitation id and type, the inviter and
 * invitee role ids, and an opaque data byte string. marshal and unmarshal move the fields in
 * declaration order: three ints, two longs, then the Octets. The data bytes are replaced with a
 * new Octets on decode and cloned on copy.
 */
namespace LANRAREL
{
    /// <summary>
    /// InvationAck
    /// 协议类型值 = 1068
    /// </summary>
    public class InvationAck : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 1068;	// 协议类型

        /// <summary>
        /// Carried as a plain int with no check here, so its meaning is left to the code that reads
        /// it.
        /// </summary>
        public int ack;
        public int inviteid;
        public int itype;
        public long inviter;
        public long invitee;
        public LANRAREL.Common.Octets data;
        /// <summary>
        /// 构造函数
        /// </summary>
        public InvationAck()
            : base(PROTOCOL_TYPE, 512, 1)
        {
            ack = 0;
            inviteid = 0;
            itype = 0;
            inviter = 0;
            invitee = 0;
            data = new LANRAREL.Common.Octets();
        }

        public override object Clone()
        {
            return new InvationAck { ack = ack, inviteid = inviteid, itype = itype, inviter = inviter, invitee = invitee, data = (LANRAREL.Common.Octets)data.Clone() };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(ack);
            os.marshal(inviteid);
            os.marshal(itype);
            os.marshal(inviter);
            os.marshal(invitee);
            os.marshal(data);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            ack = os.unmarshal_int();
            inviteid = os.unmarshal_int();
            itype = os.unmarshal_int();
            inviter = os.unmarshal_long();
            invitee = os.unmarshal_long();
            data = os.unmarshal_Octets();
            return os;
        }
    }
}
