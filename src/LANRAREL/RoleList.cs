/*
 * Serves as protocol 82, carrying a user id as Octets followed by a uint localsid and two ints,
 * handle and server_id. marshal writes them in that order and unmarshal reads them back the same
 * way. Clone gives the copy its own userid from Octets.Clone.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
/** @class RoleList
 */
public class RoleList : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 82;
	public LANRAREL.Common.Octets userid;
	public uint localsid;
	public int handle;
	public int server_id;
	/// <summary>
	/// The first argument, 82, equals PROTOCOL_TYPE. RoleList_Re passes 83 with the same third
	/// argument, 101.
	/// </summary>
	public RoleList() : base(82, 256, 101)
	{
		this.userid = new LANRAREL.Common.Octets();
		this.localsid = 0;
		this.handle = 0;
		this.server_id = 0;
	}

	public override object Clone()
	{
		RoleList instance = new RoleList();
		instance.userid = (LANRAREL.Common.Octets)(this.userid.Clone());
		instance.localsid = this.localsid;
		instance.handle = this.handle;
		instance.server_id = this.server_id;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.userid);
		os.marshal(this.localsid);
		os.marshal(this.handle);
		os.marshal(this.server_id);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// userid is replaced by the returned Octets, while the three numeric fields are read with
		// their matching int and uint readers.
		this.userid = os.unmarshal_Octets();
		this.localsid = os.unmarshal_uint();
		this.handle = os.unmarshal_int();
		this.server_id = os.unmarshal_int();
		return os;
	}
}
}
