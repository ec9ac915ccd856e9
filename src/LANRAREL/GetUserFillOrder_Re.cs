/*
 * Reply to the fill-order query, carrying a result code, the echoed role and server ids, an order
 * value and the session id. Fields go out and come back in declaration order. Changing the order
 * or a field type in marshal without the same change in unmarshal misaligns every later field.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包GetUserFillOrder_Re.cs的描述:
    /// GetUserFillOrder
    /// 返回
    /// </summary>
    public class GetUserFillOrder_Re : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 8863;//协议类型

        public int retcode;
        public long roleid;
        public int serverid;
        /// <summary>
        /// A 64-bit value, read with unmarshal_long to match the long overload of marshal.
        /// </summary>
        public long order;
        public uint localsid;
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetUserFillOrder_Re()
            : base(PROTOCOL_TYPE, 512, 1)
        {
            retcode = 0;
            roleid = 0;
            serverid = 0;
            order = 0;
            localsid = 0;
        }

        public override object Clone()
        {
            // Every field is a value type, so a member-wise copy gives an independent clone.
            return new GetUserFillOrder_Re { retcode = retcode, roleid = roleid, serverid = serverid, order = order, localsid = localsid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(roleid);
            os.marshal(serverid);
            os.marshal(order);
            os.marshal(localsid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            retcode = os.unmarshal_int();
            roleid = os.unmarshal_long();
            serverid = os.unmarshal_int();
            order = os.unmarshal_long();
            localsid = os.unmarshal_uint();
            return os;
        }
    }
}
