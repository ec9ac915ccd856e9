/*
 * Message carrying a vector of LineInfo entries followed by an algorithm number. marshal writes
 * the vector and then the int. unmarshal fills the existing vector in place before reading
 * algorithm, so the empty vector created in the constructor must be present.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包LineList.cs的描述:
    /// </summary>
    public class LineList : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 37;//协议类型

        public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineInfo> linelist;
        /// <summary>
        /// A plain int with no check here. MatrixChallenge also carries an int named algorithm.
        /// </summary>
        public int algorithm;
        /// <summary>
        /// 构造函数
        /// </summary>
        public LineList()
            : base(PROTOCOL_TYPE, 8192, 1)
        {
            linelist = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineInfo>();
            algorithm = 0;
        }

        public override object Clone()
        {
            return new LineList { linelist = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineInfo>)linelist.Clone(), algorithm = algorithm };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(linelist);
            os.marshal(algorithm);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(linelist);
            algorithm = os.unmarshal_int();
            return os;
        }
    }
}
