/*
 * Replies with an int return code paired with a vector of ShoppingDetail records; the code goes on
 * the wire first and the vector after it.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class ShoppingCartAdd_Re : Command
{
	public const int COMMAND_TYPE = 4022;
	
	public int retcode;
	public RpcDataVector<Rpcdata.ShoppingDetail> items;

	public ShoppingCartAdd_Re() : base(4022)
	{
		retcode = 0;
		items = new RpcDataVector<Rpcdata.ShoppingDetail>();
	}

	/// <summary>
	/// The vector is copied through its own Clone rather than by assigning the same reference.
	/// </summary>
	public override object Clone()
	{
		ShoppingCartAdd_Re g = new ShoppingCartAdd_Re();
		g.retcode = retcode;
		g.items = (RpcDataVector<Rpcdata.ShoppingDetail>)items.Clone();
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(items);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		retcode = os.unmarshal_int();
		os.unmarshal(items);
		return os;
	}
}
}
