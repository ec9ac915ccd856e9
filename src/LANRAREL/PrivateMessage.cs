/*
 * Sends one ChatMsg followed by localsid as a Protocol message. marshal writes the message first,
 * and unmarshal reads them back in that order. The ChatMsg is decoded into the instance that the
 * constructor creates.
 */
using LANRAREL.Rpcdata;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
public class PrivateMessage : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 160;	// 协议类型
	
	public LANRAREL.Rpcdata.ChatMsg message;
	public int localsid;
	
	public PrivateMessage()
	:base(160, 1024, 1)
	{
		message = new LANRAREL.Rpcdata.ChatMsg();
		localsid = 0;
	}

	public override object Clone()
	{
		PrivateMessage proto = new PrivateMessage();
		// message is cloned rather than assigned, unlike the int field.
		proto.message = (LANRAREL.Rpcdata.ChatMsg)this.message.Clone();
		proto.localsid = this.localsid;
		return proto;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(message);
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
