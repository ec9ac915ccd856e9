/*
 * First step of the guest login handshake, carrying key bytes and a flag byte that are written and
 * read in that order. The base constructor gets 101 as its third argument, the same value
 * KeyExchange, GuestResponse and MatrixChallenge use, while most other messages here pass 1.
 */
namespace LANRAREL
{
    /// <summary>
    /// GuestKeyExchange : Guest登录第一步，提交随机数(加密)
    /// 协议类型值 = 13
    /// </summary>
    public class GuestKeyExchange : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 13;	// 协议类型

        public LANRAREL.Common.Octets key;	// 通信加密密钥
        public sbyte blkickuser;	// 举报模式双登时踢掉原先在线用户

        /// <summary>
        /// 构造函数
        /// </summary>
        public GuestKeyExchange()
            : base(PROTOCOL_TYPE, 256, 101)
        {
            key = new LANRAREL.Common.Octets();
            blkickuser = 0;
        }

        public override object Clone()
        {
            // key is cloned through Octets.Clone rather than sharing the same reference.
            return new GuestKeyExchange { key = (LANRAREL.Common.Octets)key.Clone(), blkickuser = blkickuser };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(key);
            os.marshal(blkickuser);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            key = os.unmarshal_Octets();
            blkickuser = os.unmarshal_sbyte();
            return os;
        }
    }
}
