/*
 * Challenge message carrying an algorithm selector and an unsigned nonce, written as int then uint
 * and read back in that order.
 */
namespace LANRAREL
{
    /// <summary>
    /// 矩阵 Challenge
    /// 协议类型值 = 551
    /// </summary>
    public class MatrixChallenge : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 551;	// 协议类型

        public int algorithm;	// 选择哪个矩阵算法
        /// <summary>
        /// Unsigned, so it pairs with unmarshal_uint in unmarshal and the uint overload of marshal.
        /// </summary>
        public uint nonce;	// Gamed 发挥的随机数

        /// <summary>
        /// 构造函数
        /// </summary>
        public MatrixChallenge()
            : base(PROTOCOL_TYPE, 64, 101)
        {
            algorithm = 0;
            nonce = 0;
        }

        public override object Clone()
        {
            // Both fields are value types, so the clone is a full copy.
            return new MatrixChallenge { algorithm = algorithm, nonce = nonce };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(algorithm);
            os.marshal(nonce);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            algorithm = os.unmarshal_int();
            nonce = os.unmarshal_uint();
            return os;
        }
    }
}
