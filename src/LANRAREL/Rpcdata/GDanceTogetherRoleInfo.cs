/*
 * Holds a role's id, online flag, Octets name, gender, level and a reserved int, serialized
 * through an OctetsStream. Each read uses the same width and signedness as its write. Clone gives
 * the copy its own name object.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GDanceTogetherRoleInfo : MarshalData 
{
	public long roleid;
	public byte online;
	public Octets name;
	public sbyte gender;
	public short level;
	public int reserved1;

	public GDanceTogetherRoleInfo()
	{
		roleid = 0L;
		online = 0;
		name = new Octets();
		gender = 0;
		level = 0;
		reserved1 = 0;
	}

	public override Object Clone()
	{
		GDanceTogetherRoleInfo o = new GDanceTogetherRoleInfo();
		o.roleid = roleid;
		o.online = online;
		o.name = (Octets)name.Clone();
		o.gender = gender;
		o.level = level;
		o.reserved1 = reserved1;
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(roleid);
		os.marshal(online);
		os.marshal(name);
		os.marshal(gender);
		os.marshal(level);
		os.marshal(reserved1);
		return os;
	}

	/// <summary>
	/// online is read unsigned (unmarshal_byte) while gender is read signed (unmarshal_sbyte), and
	/// level is read as a short. Each reader matches its field's declared type.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		roleid = os.unmarshal_long();
		online = os.unmarshal_byte();
		name = os.unmarshal_Octets();
		gender = os.unmarshal_sbyte();
		level = os.unmarshal_short();
		reserved1 = os.unmarshal_int();
		return os;
	}
	
}
}
