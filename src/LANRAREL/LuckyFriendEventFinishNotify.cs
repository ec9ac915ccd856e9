/*
 * Notification holding the session id, a friend role id, an item id and an item count. marshal and
 * unmarshal handle these as an int, a long, an int and then one unsigned byte, in that order.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包LuckyFriendEventFinishNotify.cs的描述:
    /// </summary>
    public class LuckyFriendEventFinishNotify : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 364;//协议类型

        public int localsid;
        public long friendid;
        public int itemid;
        /// <summary>
        /// An unsigned byte, so counts range from 0 to 255. It is read with unmarshal_byte, unlike
        /// the sbyte flags in other messages.
        /// </summary>
        public byte itemnum;
        /// <summary>
        /// 构造函数
        /// </summary>
        public LuckyFriendEventFinishNotify()
            : base(PROTOCOL_TYPE, 100, 1)
        {
            localsid = 0;
            friendid = 0;
            itemid = 0;
            itemnum = 0;
        }

        public override object Clone()
        {
            // Every field is a value type, so the member-wise copy is complete.
            return new LuckyFriendEventFinishNotify { localsid = localsid, friendid = friendid, itemid = itemid, itemnum = itemnum };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(localsid);
            os.marshal(friendid);
            os.marshal(itemid);
            os.marshal(itemnum);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            localsid = os.unmarshal_int();
            friendid = os.unmarshal_long();
            itemid = os.unmarshal_int();
            itemnum = os.unmarshal_byte();
            return os;
        }
    }
}
