/*
 * Request to pull a chat or battle file, carrying the role id, the file type and the session id.
 * marshal writes roleid, message_type and localsid in that order and unmarshal reads them in the
 * same order. GtPullFileGetToken_Re in this set has the same fields behind a leading retcode.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包GtPullFileGetToken.cs的描述:
    /// 拉取聊天文件
    /// </summary>
    public class GtPullFileGetToken : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 167;//协议类型

        public long roleid;
        public int message_type; // 文件类型 0:聊天 1:战斗
        public int localsid;
        /// <summary>
        /// 构造函数
        /// </summary>
        public GtPullFileGetToken()
            : base(PROTOCOL_TYPE, 64, 1)
        {
            roleid = 0;
            message_type = 0;
            localsid = 0;
        }

        /// <summary>
        /// Every field is a value type, so the object initializer produces a fully separate copy.
        /// </summary>
        public override object Clone()
        {
            return new GtPullFileGetToken { roleid = roleid, message_type = message_type, localsid = localsid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(message_type);
            os.marshal(localsid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            roleid = os.unmarshal_long();
            message_type = os.unmarshal_int();
            localsid = os.unmarshal_int();
            return os;
        }
    }
}
