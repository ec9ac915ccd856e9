/*
 * Carries a vector of ShoppingDetail records as its only content. marshal hands the whole vector
 * to the stream, and unmarshal fills the instance the constructor created.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class ShoppingCartAdd : Command
{
	public const int COMMAND_TYPE = 4021;
	
	public RpcDataVector<Rpcdata.ShoppingDetail> items;

	public ShoppingCartAdd() : base(4021)
	{
		items = new RpcDataVector<Rpcdata.ShoppingDetail>();
	}

	public override object Clone()
	{
		ShoppingCartAdd g = new ShoppingCartAdd();
		g.items = (RpcDataVector<Rpcdata.ShoppingDetail>)items.Clone();
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(items);
		return os;
	}

	/// <summary>
	/// Reads into the existing items object rather than assigning a new one, so the object
	/// allocated in the constructor is the one that gets filled.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(items);
		return os;
	}
}
}
