/*
 * Serves as protocol 83 and carries retcode, handle, a userid as Octets, a uint localsid and a
 * nested GRoleInfo. marshal writes them in that order with roleinfo last, and unmarshal reads them
 * back identically. Clone copies the ints and clones both userid and roleinfo.
 */
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
namespace LANRAREL
{
/** @class RoleList_Re
 */
public class RoleList_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 83;
	public int retcode;
	public int handle;
	public LANRAREL.Common.Octets userid;
	public uint localsid;
	public LANRAREL.Rpcdata.GRoleInfo roleinfo;
	/// <summary>
	/// The first argument, 83, matches PROTOCOL_TYPE and is one above RoleList's 82.
	/// </summary>
	public RoleList_Re() : base(83, 136384, 101)
	{
		this.retcode = 0;
		this.handle = 0;
		this.userid = new LANRAREL.Common.Octets();
		this.localsid = 0;
		// Created here because unmarshal fills roleinfo in place rather than assigning a returned
		// object.
		this.roleinfo = new LANRAREL.Rpcdata.GRoleInfo();
	}

	public override object Clone()
	{
		RoleList_Re instance = new RoleList_Re();
		instance.retcode = this.retcode;
		instance.handle = this.handle;
		instance.userid = (LANRAREL.Common.Octets)(this.userid.Clone());
		instance.localsid = this.localsid;
		instance.roleinfo = (LANRAREL.Rpcdata.GRoleInfo)(this.roleinfo.Clone());
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.retcode);
		os.marshal(this.handle);
		os.marshal(this.userid);
		os.marshal(this.localsid);
		os.marshal(this.roleinfo);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.retcode = os.unmarshal_int();
		this.handle = os.unmarshal_int();
		this.userid = os.unmarshal_Octets();
		this.localsid = os.unmarshal_uint();
		// roleinfo is the last field on the stream, so its own unmarshal decides how much data
		// this message consumes.
		os.unmarshal(this.roleinfo);
		return os;
	}
}
}
