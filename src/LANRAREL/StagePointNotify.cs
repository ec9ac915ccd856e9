/*
 * Carries two ints, a stage point value and a server time, in that order.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StagePointNotify : Command
{
	public const int COMMAND_TYPE = 3516;
	
	public int stage_point;
	/// <summary>
	/// An int, so it stays within the signed 32-bit range; the class does not convert it.
	/// </summary>
	public int server_time;

	public StagePointNotify() : base(3516)
	{
		stage_point = 0;
		server_time = 0;
	}

	public override object Clone()
	{
		StagePointNotify g = new StagePointNotify();
		g.stage_point = stage_point;
		g.server_time = server_time;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(stage_point);
		os.marshal(server_time);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		stage_point = os.unmarshal_int();
		server_time = os.unmarshal_int();
		return os;
	}
}

}
