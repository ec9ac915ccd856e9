/*
 * Defines a notification of roleid, a long require_id, a require_name byte string, a signed
 * one-byte require_gender, a ShoppingDetail vector, content and an unsigned localsid. Construction
 * zeroes or empties each field. Clone takes the own Clone of each byte string and of the vector,
 * and marshal and unmarshal share one order.
 */
using LANRAREL.Rpcdata;
using LANRAREL.Common;

namespace LANRAREL
{
public class PlayerGoodRequireNotify : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 191;

	//@{ variables
	public long roleid;
	public long require_id;
	public Octets require_name;
	public sbyte require_gender;
	public RpcDataVector<ShoppingDetail> goods;
	public Octets content;
	public uint localsid;
	//@} variables

	public PlayerGoodRequireNotify () 
		: base (191, 2048, 1)
	{
		//@{ initialize
		roleid = 0;
		require_id = 0;
		require_name = new Octets ();
		// require_gender is an sbyte, so it is written through the sbyte overload and read with
		// unmarshal_sbyte.
		require_gender = 0;
		goods = new RpcDataVector<ShoppingDetail> ();
		content = new Octets ();
		localsid = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PlayerGoodRequireNotify (){
			//@{ clone
			roleid = roleid,
			require_id = require_id,
			require_name = (Octets)require_name.Clone (),
			require_gender = require_gender,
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
		os.marshal (require_id);
		os.marshal (require_name);
		os.marshal (require_gender);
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
		require_id = os.unmarshal_long();
		require_name = os.unmarshal_Octets ();
		require_gender = os.unmarshal_sbyte();
		// goods is filled in place, so it relies on the vector the constructor created.
		os.unmarshal (goods);
		content = os.unmarshal_Octets ();
		localsid = os.unmarshal_uint();
		//@} unmarshal
		return os;
	}
};
};
