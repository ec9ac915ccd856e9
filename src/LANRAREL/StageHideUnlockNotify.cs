/*
 * Wraps one Rpcdata.Stage record, hide_stage, as its only content; the stream marshals and
 * unmarshals it whole.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageHideUnlockNotify : Command
{
	public const int COMMAND_TYPE = 3510;
	
	public Rpcdata.Stage hide_stage;

	public StageHideUnlockNotify() : base(3510)
	{
		hide_stage = new Rpcdata.Stage();
	}

	public override object Clone()
	{
		StageHideUnlockNotify g = new StageHideUnlockNotify();
		g.hide_stage = (Rpcdata.Stage)hide_stage.Clone();
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(hide_stage);
		return os;
	}

	/// <summary>
	/// Fills the Stage allocated in the constructor instead of creating a new one.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(hide_stage);
		return os;
	}
}
}
