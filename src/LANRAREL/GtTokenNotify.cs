/*
 * Push message carrying a token for file transfer: role id, a pull flag, sequence number, file
 * type, token type, the raw token bytes, its expiry in seconds and the session id. The constructor
 * gives gt_token an empty Octets, Clone copies it through Octets.Clone instead of sharing the
 * reference, and unmarshal replaces it with the one read from the stream. marshal and unmarshal
 * walk the eight fields in one fixed order.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包GtTokenNotify.cs的描述:
    /// 2级密码的token推送
    /// </summary>
    public class GtTokenNotify : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 166;//协议类型

        public long roleid;
        /// <summary>
        /// A single signed byte flag, written and read as sbyte. The code treats it as a number,
        /// not a bool.
        /// </summary>
        public sbyte is_pull; // 拉取
        public int seq;
        public int message_type; // 文件类型 0:聊天 1:战斗
        public int gt_token_type; // gt token过期时间 0:临时类型 1:半小时
        public LANRAREL.Common.Octets gt_token;
        /// <summary>
        /// Signed 32-bit seconds value, read with unmarshal_int to match the int overload used in
        /// marshal.
        /// </summary>
        public int gt_token_timeout_timestamp; // 过期时间秒
        public int localsid;
        /// <summary>
        /// 构造函数
        /// </summary>
        public GtTokenNotify()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            roleid = 0;
            is_pull = 0;
            seq = 0;
            message_type = 0;
            gt_token_type = 0;
            gt_token = new LANRAREL.Common.Octets();
            gt_token_timeout_timestamp = 0;
            localsid = 0;
        }

        public override object Clone()
        {
            return new GtTokenNotify { roleid = roleid, is_pull = is_pull, seq = seq, message_type = message_type, gt_token_type = gt_token_type, gt_token = (LANRAREL.Common.Octets)gt_token.Clone(), gt_token_timeout_timestamp = gt_token_timeout_timestamp, localsid = localsid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(is_pull);
            os.marshal(seq);
            os.marshal(message_type);
            os.marshal(gt_token_type);
            os.marshal(gt_token);
            os.marshal(gt_token_timeout_timestamp);
            os.marshal(localsid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            roleid = os.unmarshal_long();
            is_pull = os.unmarshal_sbyte();
            seq = os.unmarshal_int();
            message_type = os.unmarshal_int();
            gt_token_type = os.unmarshal_int();
            gt_token = os.unmarshal_Octets();
            gt_token_timeout_timestamp = os.unmarshal_int();
            localsid = os.unmarshal_int();
            return os;
        }
    }
}
