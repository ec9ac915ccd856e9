/*
 * Notification holding the session id and a vector of LuckyFriendInfo entries. localsid is written
 * first, then the vector. unmarshal reads the int and then fills the constructor-created vector in
 * place, while Clone copies the vector through its own Clone.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包LuckyFriendListNotify.cs的描述:
    /// </summary>
    public class LuckyFriendListNotify : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 362;//协议类型

        public int localsid;
        public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LuckyFriendInfo> lucky_friends;
        /// <summary>
        /// 构造函数
        /// </summary>
        public LuckyFriendListNotify()
            : base(PROTOCOL_TYPE, 500, 1)
        {
            localsid = 0;
            lucky_friends = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LuckyFriendInfo>();
        }

        public override object Clone()
        {
            return new LuckyFriendListNotify { localsid = localsid, lucky_friends = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LuckyFriendInfo>)lucky_friends.Clone() };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(localsid);
            os.marshal(lucky_friends);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            localsid = os.unmarshal_int();
            // Decodes into the existing lucky_friends instance instead of assigning a new one, so
            // that field must not be null when unmarshal runs.
            os.unmarshal(lucky_friends);
            return os;
        }
    }
}
