/*
 * A message with no fields: marshal and unmarshal return the stream untouched, so only the command
 * type 3601 passed to the base identifies it.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class SignUp : Command
{
	public const int COMMAND_TYPE = 3601;
	
	public SignUp() : base(3601)
	{
	}

	public override object Clone()
	{
		SignUp g = new SignUp();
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
