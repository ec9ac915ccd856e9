/*
 * Defines a request of a long roleid, a target_rolename byte string, a vector of ShoppingDetail
 * goods, a content byte string and an unsigned localsid. The constructor creates empty byte
 * strings and an empty vector, and Clone takes each one's own Clone. marshal and unmarshal share
 * one order.
 */
using LANRAREL.Rpcdata;
using LANRAREL.Common;

namespace LANRAREL
{
public class PlayerGoodRequire : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 189;

	//@{ variables
	public long roleid;
	public Octets target_rolename;
	public RpcDataVector<ShoppingDetail> goods;
	public Octets content;
	public uint localsid;
	//@} variables

	public PlayerGoodRequire () 
		: base (189, 2048, 1)
	{
		//@{ initialize
		roleid = 0;
		target_rolename = new Octets ();
		goods = new RpcDataVector<ShoppingDetail> ();
		content = new Octets ();
		localsid = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PlayerGoodRequire (){
			//@{ clone
			roleid = roleid,
			target_rolename = (Octets)target_rolename.Clone (),
			goods = (RpcDataVector<ShoppingDetail>)goods.Clone (),
			content = (Octets)content.Clone (),
			localsid = localsid
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (roleid);
		os.marshal (target_rolename);
		os.marshal (goods);
		os.marshal (content);
		os.marshal (localsid);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		roleid = os.unmarshal_long();
		target_rolename = os.unmarshal_Octets ();
		// goods is filled in place, unlike the Octets fields around it, which are replaced, so the
		// vector must already exist when this runs.
		os.unmarshal (goods);
		content = os.unmarshal_Octets ();
		localsid = os.unmarshal_uint();
		//@} unmarshal
		return os;
	}
};
};
