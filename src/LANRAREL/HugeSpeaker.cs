/*
 * Message carrying a SpeakerMsg payload followed by the session id. Unlike the Octets fields
 * elsewhere, message is decoded in place: unmarshal calls os.unmarshal(message) on the existing
 * object, so it relies on the instance that the constructor or Clone supplies.
 */
namespace LANRAREL
{
    /// <summary>
    /// HugeSpeaker
    /// 协议类型值 = 151
    /// </summary>
    public class HugeSpeaker : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 151;	// 协议类型

        public LANRAREL.Rpcdata.SpeakerMsg message;
        public int localsid;	// 与请求协议里的对应
        /// <summary>
        /// 构造函数
        /// </summary>
        public HugeSpeaker()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            message = new LANRAREL.Rpcdata.SpeakerMsg();
            localsid = 0;
        }

        public override object Clone()
        {
            return new HugeSpeaker { message = (LANRAREL.Rpcdata.SpeakerMsg)message.Clone(), localsid = localsid };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(message);
            // localsid is written after the nested message, so the reader must finish decoding
            // message before it can read this field.
            os.marshal(localsid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(message);
            localsid = os.unmarshal_int();
            return os;
        }
    }
}
