/*
 * First step of the login handshake, carrying a nonce byte string and a flag byte. Its layout
 * matches GuestKeyExchange, an Octets followed by an sbyte, but it uses type 2 and a different
 * second base constructor argument.
 */
namespace LANRAREL
{
    /// <summary>
    /// KeyExchange : 登录第一步，提交随机数
    /// 协议类型值 = 2
    /// </summary>
    public class KeyExchange : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 2;	// 协议类型

        public LANRAREL.Common.Octets nonce;	// 用于握手随机数
        public sbyte blkickuser;	// 举报模式双登时踢掉原先在线用户

        /// <summary>
        /// 构造函数
        /// </summary>
        public KeyExchange()
            : base(PROTOCOL_TYPE, 32, 101)
        {
            nonce = new LANRAREL.Common.Octets();
            blkickuser = 0;
        }

        public override object Clone()
        {
            return new KeyExchange { nonce = (LANRAREL.Common.Octets)nonce.Clone(), blkickuser = blkickuser };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(nonce);
            os.marshal(blkickuser);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            // nonce is replaced with a new Octets from the stream, and the flag byte follows it.
            nonce = os.unmarshal_Octets();
            blkickuser = os.unmarshal_sbyte();
            return os;
        }
    }
}
