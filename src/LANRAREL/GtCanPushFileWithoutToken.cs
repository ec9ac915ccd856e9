/*
 * Message about pushing a large file, carrying a result code, role id, sequence number, file type,
 * token-type flag and the session id. marshal and unmarshal handle these six fields in one fixed
 * order, with retcode first and localsid last, so the two methods must be changed together.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包GtCanPushFileWithoutToken.cs的描述:
    /// 检查是否可以发送一个超大文件, 获取上传超大文件的URL
    /// </summary>
    public class GtCanPushFileWithoutToken : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 168;//协议类型

        public int retcode;
        public long roleid;
        public int seq;
        /// <summary>
        /// The inline note gives 0 for chat and 1 for battle, but the code does not check the
        /// value, so any int passes through.
        /// </summary>
        public int message_type; // 文件类型 0:聊天 1:战斗
        /// <summary>
        /// This value is also unchecked here, and 0 and 1 are only the documented values.
        /// </summary>
        public int gt_token_type; // gt token生效时间 0:临时类型 1:半小时
        public int localsid;
        /// <summary>
        /// 构造函数
        /// </summary>
        public GtCanPushFileWithoutToken()
            : base(PROTOCOL_TYPE, 64, 1)
        {
            retcode = 0;
            roleid = 0;
            seq = 0;
            message_type = 0;
            gt_token_type = 0;
            localsid = 0;
        }

        public override object Clone()
        {
            return new GtCanPushFileWithoutToken { retcode = retcode, roleid = roleid, seq = seq, message_type = message_type, gt_token_type = gt_token_type, localsid = localsid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(roleid);
            os.marshal(seq);
            os.marshal(message_type);
            os.marshal(gt_token_type);
            os.marshal(localsid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            retcode = os.unmarshal_int();
            roleid = os.unmarshal_long();
            seq = os.unmarshal_int();
            message_type = os.unmarshal_int();
            gt_token_type = os.unmarshal_int();
            localsid = os.unmarshal_int();
            return os;
        }
    }
}
