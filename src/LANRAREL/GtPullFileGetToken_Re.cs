/*
 * Reply message for a file-pull token, holding a result code, role id, file type and session id.
 * The four fields are written and read in declaration order, so retcode comes first on the wire. A
 * reader built for GtPullFileGetToken would misread this layout.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
    namespace Rpcdata
    {
    }


    /// <summary>
    /// 包GtPullFileGetToken_Re.cs的描述:
    /// </summary>
    public class GtPullFileGetToken_Re : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 171;//协议类型

        public int retcode;
        public long roleid;
        /// <summary>
        /// Echoes the file type, where the note gives 0 for chat and 1 for battle. No range check
        /// is made.
        /// </summary>
        public int message_type; // 获取到文件类型 0:聊天 1:战斗
        public int localsid;
        /// <summary>
        /// 构造函数
        /// </summary>
        public GtPullFileGetToken_Re()
            : base(PROTOCOL_TYPE, 64, 1)
        {
            retcode = 0;
            roleid = 0;
            message_type = 0;
            localsid = 0;
        }

        public override object Clone()
        {
            return new GtPullFileGetToken_Re { retcode = retcode, roleid = roleid, message_type = message_type, localsid = localsid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(roleid);
            os.marshal(message_type);
            os.marshal(localsid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            retcode = os.unmarshal_int();
            roleid = os.unmarshal_long();
            message_type = os.unmarshal_int();
            localsid = os.unmarshal_int();
            return os;
        }
    }
}
