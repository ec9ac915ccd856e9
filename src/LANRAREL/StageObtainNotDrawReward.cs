/*
 * A message with no fields, identified only by command type 3518; marshal and unmarshal leave the
 * stream unchanged.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageObtainNotDrawReward : Command
{
	public const int COMMAND_TYPE = 3518;
	
	public StageObtainNotDrawReward() : base(3518)
	{
	}

	/// <summary>
	/// There is nothing to copy, so Clone just returns a fresh instance.
	/// </summary>
	public override object Clone()
	{
		StageObtainNotDrawReward g = new StageObtainNotDrawReward();
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		return os;
	}
}

}
