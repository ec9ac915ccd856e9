/*
 * Wraps one Rpcdata.GStageInfo object as the whole body, so its wire layout comes entirely from
 * that type.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageInfoAllNotify : Command
{
	public const int COMMAND_TYPE = 3507;
	
	public Rpcdata.GStageInfo stage_info;

	public StageInfoAllNotify() : base(3507)
	{
		stage_info = new Rpcdata.GStageInfo();
	}

	/// <summary>
	/// The copy gets stage_info through GStageInfo's Clone rather than sharing the same reference.
	/// </summary>
	public override object Clone()
	{
		StageInfoAllNotify g = new StageInfoAllNotify();
		g.stage_info = (Rpcdata.GStageInfo)stage_info.Clone();
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(stage_info);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(stage_info);
		return os;
	}
}

}
