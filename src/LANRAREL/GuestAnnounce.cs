/*
 * Message reporting the status of a guest account request: a result code and two byte strings,
 * userid and identity. Both byte strings start empty, are cloned through Octets.Clone, and are
 * replaced with new Octets from the stream on unmarshal. Fields travel as retcode, userid,
 * identity.
 */
namespace LANRAREL
{
    /// <summary>
    /// GuestAnnounce : 游客账户申请状态通知协议 body
    /// 协议类型值 = 17
    /// </summary>
    public class GuestAnnounce : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 17;	// 协议类型

        public int retcode;	// 返回码,参见<Ret.cs>
        public LANRAREL.Common.Octets userid;	// UnionID
        /// <summary>
        /// The inline note matches the one on userid, but this is a separate byte string written
        /// after userid. Swapping their order in either method swaps their values on the other
        /// side.
        /// </summary>
        public LANRAREL.Common.Octets identity;	// UnionID

        /// <summary>
        /// 构造函数
        /// </summary>
        public GuestAnnounce()
            : base(PROTOCOL_TYPE, 256, 1)
        {
            retcode = 0;
            userid = new LANRAREL.Common.Octets();
            identity = new LANRAREL.Common.Octets();
        }

        public override object Clone()
        {
            return new GuestAnnounce { retcode = retcode, userid = (LANRAREL.Common.Octets)userid.Clone(), identity = (LANRAREL.Common.Octets)identity.Clone() };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(userid);
            os.marshal(identity);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            retcode = os.unmarshal_int();
            userid = os.unmarshal_Octets();
            identity = os.unmarshal_Octets();
            return os;
        }
    }
}
