/*
 * Holds a role id, Octets role name, int time, short level and sbyte gender, serialized in that
 * order through an OctetsStream. Clone gives the copy its own rolename object.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GFactionApply : MarshalData 
{
	public long roleid;
	public Octets rolename;
	public int time;
	public short level;
	public sbyte gender;

	public GFactionApply()
	{
		roleid = 0L;
		rolename = new Octets();
		time = 0;
		level = 0;
		gender = 0;
	}

	public override Object Clone()
	{
		GFactionApply o = new GFactionApply();
		o.roleid = roleid;
		o.rolename = (Octets)rolename.Clone();
		o.time = time;
		o.level = level;
		o.gender = gender;
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(roleid);
		os.marshal(rolename);
		os.marshal(time);
		os.marshal(level);
		os.marshal(gender);
		return os;
	}

	/// <summary>
	/// rolename is replaced by the object unmarshal_Octets returns. level and gender use the short
	/// and signed-byte readers that match their types.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		roleid = os.unmarshal_long();
		rolename = os.unmarshal_Octets();
		time = os.unmarshal_int();
		level = os.unmarshal_short();
		gender = os.unmarshal_sbyte();
		return os;
	}
	
}
}
