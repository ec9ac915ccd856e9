/*
 * Serves as protocol 7, carrying an int zone id, a long role id, a uint localsid, a byte status
 * and a role name as Octets. marshal writes those fields in that order and unmarshal reads them
 * back the same way. Clone copies the scalars and takes the name through Octets.Clone.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
/** @class RoleStatusAnnounce
 */
public class RoleStatusAnnounce : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 7;
	public int zoneid;
	public long roleid;
	public uint localsid;
	/// <summary>
	/// A byte, so status ranges from 0 to 255. It is read with unmarshal_byte.
	/// </summary>
	public byte status;
	public LANRAREL.Common.Octets rolename;
	/// <summary>
	/// The first argument, 7, matches PROTOCOL_TYPE.
	/// </summary>
	public RoleStatusAnnounce() : base(7, 64, 1)
	{
		this.zoneid = 0;
		this.roleid = 0L;
		this.localsid = 0;
		this.status = 0;
		this.rolename = new LANRAREL.Common.Octets();
	}

	public override object Clone()
	{
		RoleStatusAnnounce instance = new RoleStatusAnnounce();
		instance.zoneid = this.zoneid;
		instance.roleid = this.roleid;
		instance.localsid = this.localsid;
		instance.status = this.status;
		instance.rolename = (LANRAREL.Common.Octets)(this.rolename.Clone());
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.zoneid);
		os.marshal(this.roleid);
		os.marshal(this.localsid);
		os.marshal(this.status);
		os.marshal(this.rolename);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.zoneid = os.unmarshal_int();
		this.roleid = os.unmarshal_long();
		this.localsid = os.unmarshal_uint();
		this.status = os.unmarshal_byte();
		// The name is replaced by the Octets returned from the stream and is the final field read.
		this.rolename = os.unmarshal_Octets();
		return os;
	}
}
}
