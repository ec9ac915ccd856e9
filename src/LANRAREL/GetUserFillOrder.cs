/*
 * Request message asking for a user's fill order by role id, server id and session id. marshal
 * writes the three fields in declaration order and unmarshal reads them back the same way, so the
 * two methods must always change together.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包GetUserFillOrder.cs的描述:
    /// 查询用户某个具体订单
    /// GetUserFillOrder
    /// </summary>
    public class GetUserFillOrder : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 8862;//协议类型

        public long roleid;
        public int serverid;
        /// <summary>
        /// This localsid is unsigned, so it is read with unmarshal_uint, while most other messages
        /// in this set use a signed int localsid.
        /// </summary>
        public uint localsid;
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetUserFillOrder()
            : base(PROTOCOL_TYPE, 512, 1)
        {
            roleid = 0;
            serverid = 0;
            localsid = 0;
        }

        public override object Clone()
        {
            return new GetUserFillOrder { roleid = roleid, serverid = serverid, localsid = localsid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(serverid);
            os.marshal(localsid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            roleid = os.unmarshal_long();
            serverid = os.unmarshal_int();
            localsid = os.unmarshal_uint();
            return os;
        }
    }
}
