/*
 * Serves as protocol 147, wrapping a nested RoomMsg followed by an int localsid. marshal writes
 * the message first and unmarshal fills it in place before reading localsid. Clone takes the
 * message through its own Clone.
 */
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
namespace LANRAREL
{
/** @class RoomMessage
 */
public class RoomMessage : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 147;
	public LANRAREL.Rpcdata.RoomMsg message;
	/// <summary>
	/// Here localsid is a signed int, unlike the uint localsid in the other protocols shown. It is
	/// therefore written with the int overload and read with unmarshal_int.
	/// </summary>
	public int localsid;
	public RoomMessage() : base(147, 1024, 1)
	{
		this.message = new LANRAREL.Rpcdata.RoomMsg();
		this.localsid = 0;
	}

	public override object Clone()
	{
		RoomMessage instance = new RoomMessage();
		instance.message = (LANRAREL.Rpcdata.RoomMsg)(this.message.Clone());
		instance.localsid = this.localsid;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.message);
		os.marshal(this.localsid);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// The message is filled in place, so the instance created in the constructor must be
		// present. Its layout decides where localsid begins.
		os.unmarshal(this.message);
		this.localsid = os.unmarshal_int();
		return os;
	}
}
}
