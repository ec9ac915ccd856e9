/*
 * Second step of guest registration, sending back a single identity byte string. marshal writes
 * it, and unmarshal replaces the field with the Octets returned from the stream instead of filling
 * the old one in place.
 */
namespace LANRAREL
{
    /// <summary>
    /// GuestResponse : Client Guest 注册第二步，解密，提交Gamed返回UnionID
    /// 协议类型值 = 12
    /// </summary>
    public class GuestResponse : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 12;	// 协议类型

        public LANRAREL.Common.Octets identity;	// 返给Gamed存储Relogin

        /// <summary>
        /// 构造函数
        /// </summary>
        public GuestResponse()
            : base(PROTOCOL_TYPE, 64, 101)
        {
            identity = new LANRAREL.Common.Octets();
        }

        public override object Clone()
        {
            // Clones identity through Octets.Clone instead of sharing it with this instance.
            return new GuestResponse { identity = (LANRAREL.Common.Octets)identity.Clone() };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(identity);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            identity = os.unmarshal_Octets();
            return os;
        }
    }
}
