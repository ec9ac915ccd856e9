/*
 * Notification of a single LuckyFriendInfo entry plus the session id, written as localsid and then
 * the entry, and read back in the same order.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包LuckyFriendNewNotify.cs的描述:
    /// </summary>
    public class LuckyFriendNewNotify : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 363;//协议类型

        public int localsid;
        public LANRAREL.Rpcdata.LuckyFriendInfo lucky_friend;
        /// <summary>
        /// 构造函数
        /// </summary>
        public LuckyFriendNewNotify()
            : base(PROTOCOL_TYPE, 100, 1)
        {
            localsid = 0;
            // Created here because unmarshal fills this object in place through os.unmarshal
            // rather than assigning a new one.
            lucky_friend = new LANRAREL.Rpcdata.LuckyFriendInfo();
        }

        public override object Clone()
        {
            // Cloned through LuckyFriendInfo.Clone and cast back, so the copy does not hold this
            // message's reference.
            return new LuckyFriendNewNotify { localsid = localsid, lucky_friend = (LANRAREL.Rpcdata.LuckyFriendInfo)lucky_friend.Clone() };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(localsid);
            os.marshal(lucky_friend);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            localsid = os.unmarshal_int();
            os.unmarshal(lucky_friend);
            return os;
        }
    }
}
