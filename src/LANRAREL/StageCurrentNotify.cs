/*
 * Carries a single int stage id as its whole body.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageCurrentNotify : Command
{
	public const int COMMAND_TYPE = 3513;
	
	public int stageid;

	public StageCurrentNotify() : base(3513)
	{
		stageid = 0;
	}

	public override object Clone()
	{
		StageCurrentNotify g = new StageCurrentNotify();
		g.stageid = stageid;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(stageid);
		return os;
	}

	/// <summary>
	/// Replaces stageid with the next int from the stream and returns that stream.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		stageid = os.unmarshal_int();
		return os;
	}
}

}
