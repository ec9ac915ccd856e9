/*
 * Sends one int field, reserved1, as its whole body; marshal writes it and unmarshal reads it
 * back.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class ShoppingCartGet : Command
{
	public const int COMMAND_TYPE = 4025;
	
	public int reserved1;

	public ShoppingCartGet() : base(4025)
	{
		// Defaults to zero, and nothing in the class sets it to anything else.
		reserved1 = 0;
	}

	public override object Clone()
	{
		ShoppingCartGet g = new ShoppingCartGet();
		g.reserved1 = reserved1;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(reserved1);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		reserved1 = os.unmarshal_int();
		return os;
	}
}
}
