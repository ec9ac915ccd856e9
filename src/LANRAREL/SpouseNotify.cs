/*
 * Carries two 64-bit role ids, roleid1 then roleid2, written and read as longs in that order.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class SpouseNotify : Command
{
	public const int COMMAND_TYPE = 3114;
	
	public long roleid1;
	public long roleid2;

	public SpouseNotify() : base(3114)
	{
		roleid1 = 0;
		roleid2 = 0;
	}

	public override object Clone()
	{
		SpouseNotify g = new SpouseNotify();
		g.roleid1 = roleid1;
		g.roleid2 = roleid2;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(roleid1);
		os.marshal(roleid2);
		return os;
	}

	/// <summary>
	/// Swapping these reads would exchange the two ids without any error, since both are longs.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		roleid1 = os.unmarshal_long();
		roleid2 = os.unmarshal_long();
		return os;
	}
}

}
