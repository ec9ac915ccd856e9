/*
 * Request to mark a mail as read, carrying the role id, the mail id and the session id. They are
 * written as long, int, int and read back in that order.
 */
namespace LANRAREL
{
    /// <summary>
    /// MarkReadMail
    /// 协议类型值 = 1209
    /// </summary>
    public class MarkReadMail : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 1209;	// 协议类型

        public long roleid;
        /// <summary>
        /// An int here, the same type MarkReadMail_Re uses for its mailid, so the id passes through
        /// a request and reply unchanged in type.
        /// </summary>
        public int mailid;
        public int localsid;
        /// <summary>
        /// 构造函数
        /// </summary>
        public MarkReadMail()
            : base(PROTOCOL_TYPE, 32, 1)
        {
            roleid = 0;
            mailid = 0;
            localsid = 0;
        }

        public override object Clone()
        {
            // The fields are value types only, so the clone is independent.
            return new MarkReadMail { roleid = roleid, mailid = mailid, localsid = localsid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(mailid);
            os.marshal(localsid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            roleid = os.unmarshal_long();
            mailid = os.unmarshal_int();
            localsid = os.unmarshal_int();
            return os;
        }
    }
}
