/*
 * Keep-alive message holding one unsigned max_id value, written and read with the uint overloads.
 */
namespace LANRAREL
{
    /// <summary>
    /// KeepAlive : 保持连接协议
    /// 协议类型值 = 90
    /// </summary>
    public class KeepAlive : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 90;	// 协议类型

        public uint max_id;

        /// <summary>
        /// 构造函数
        /// </summary>
        public KeepAlive()
            : base(PROTOCOL_TYPE, 16, 0)
        {
            max_id = 0;
        }

        public override object Clone()
        {
            return new KeepAlive { max_id = max_id };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(max_id);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            max_id = os.unmarshal_uint();
            return os;
        }
    }
}
