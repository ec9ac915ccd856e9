/*
 * Replies with an int return code followed by the request's chapter id and pass type, all three as
 * ints.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageObtainRmoneyReward_Re : Command
{
	public const int COMMAND_TYPE = 3524;
	
	public int retcode;
	public int chapterid;
	public int passtype;

	public StageObtainRmoneyReward_Re() : base(3524)
	{
		retcode = 0;
		chapterid = 0;
		passtype = 0;
	}

	public override object Clone()
	{
		StageObtainRmoneyReward_Re g = new StageObtainRmoneyReward_Re();
		g.retcode = retcode;
		g.chapterid = chapterid;
		g.passtype = passtype;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(chapterid);
		os.marshal(passtype);
		return os;
	}

	/// <summary>
	/// Reads three ints in marshal's order. Because they share a type, an order mismatch would not
	/// fail but would put values into the wrong fields.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		retcode = os.unmarshal_int();
		chapterid = os.unmarshal_int();
		passtype = os.unmarshal_int();
		return os;
	}
}

}
