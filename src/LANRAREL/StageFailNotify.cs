/*
 * Carries a 64-bit role id followed by an int stage id.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageFailNotify : Command
{
	public const int COMMAND_TYPE = 3517;
	
	public long roleid;
	public int stageid;

	public StageFailNotify() : base(3517)
	{
		roleid = 0;
		stageid = 0;
	}

	public override object Clone()
	{
		StageFailNotify g = new StageFailNotify();
		g.roleid = roleid;
		g.stageid = stageid;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(roleid);
		os.marshal(stageid);
		return os;
	}

	/// <summary>
	/// The long is read first because marshal writes it first; reading the int first would split
	/// the long across two fields.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		roleid = os.unmarshal_long();
		stageid = os.unmarshal_int();
		return os;
	}
}

}
