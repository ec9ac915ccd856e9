/*
 * Carries two ints, a chapter id and a pass type, written and read in that order.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageObtainRmoneyReward : Command
{
	public const int COMMAND_TYPE = 3523;
	
	public int chapterid;
	public int passtype;

	public StageObtainRmoneyReward() : base(3523)
	{
		chapterid = 0;
		passtype = 0;
	}

	public override object Clone()
	{
		StageObtainRmoneyReward g = new StageObtainRmoneyReward();
		g.chapterid = chapterid;
		g.passtype = passtype;
		return g;
	}

	/// <summary>
	/// chapterid goes first. Since both fields are ints, changing the order here without changing
	/// unmarshal would swap the values silently.
	/// </summary>
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(chapterid);
		os.marshal(passtype);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		chapterid = os.unmarshal_int();
		passtype = os.unmarshal_int();
		return os;
	}
}

}
