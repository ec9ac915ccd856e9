/*
 * Reply to a mark-read request, carrying the session id, a result code and the mail id, all ints,
 * written and read in that order. Unlike MarkReadMail, localsid leads here and no role id is sent.
 */
namespace LANRAREL
{
    /// <summary>
    /// MarkReadMail_Re
    /// 协议类型值 = 1210
    /// </summary>
    public class MarkReadMail_Re : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 1210;	// 协议类型

        public int localsid;
        public int retcode;
        public int mailid;
        /// <summary>
        /// 构造函数
        /// </summary>
        public MarkReadMail_Re()
            : base(PROTOCOL_TYPE, 32, 1)
        {
            localsid = 0;
            retcode = 0;
            mailid = 0;
        }

        public override object Clone()
        {
            return new MarkReadMail_Re { localsid = localsid, retcode = retcode, mailid = mailid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(localsid);
            os.marshal(retcode);
            os.marshal(mailid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            // All three fields are ints, so changing the order in marshal alone would still decode
            // without error but swap the values.
            localsid = os.unmarshal_int();
            retcode = os.unmarshal_int();
            mailid = os.unmarshal_int();
            return os;
        }
    }
}
