/*
 * Request message of type 2031 whose only payload is one signed byte, reserved1, which marshal
 * writes and unmarshal reads back from the same position.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class PlayerScheduleGet : Command
{
	/// <summary>
	/// Must stay equal to the literal passed to base in the constructor.
	/// </summary>
	public const int COMMAND_TYPE = 2031;
	public sbyte	reserved1;

	public override object Clone()
	{	
		PlayerScheduleGet _PlayerScheduleGet = new PlayerScheduleGet();
		_PlayerScheduleGet.reserved1 = this.reserved1;
		return _PlayerScheduleGet;
	}

	public PlayerScheduleGet() : base(2031)
	{
		// Defaults to 0. An sbyte holds -128 to 127.
		this.reserved1 = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.reserved1);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.reserved1 = os.unmarshal_sbyte();
		return os;
	}
}

}
