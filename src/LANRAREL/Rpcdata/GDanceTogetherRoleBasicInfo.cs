/*
 * Holds a long role id, an int level and an sbyte online flag, serialized in that order through an
 * OctetsStream.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GDanceTogetherRoleBasicInfo : MarshalData 
{
	public long roleid;
	public int level;
	public sbyte online;

	public GDanceTogetherRoleBasicInfo()
	{
		roleid = 0L;
		level = 0;
		online = 0;
	}

	public override Object Clone()
	{
		GDanceTogetherRoleBasicInfo o = new GDanceTogetherRoleBasicInfo();
		o.roleid = roleid;
		o.level = level;
		o.online = online;
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(roleid);
		os.marshal(level);
		os.marshal(online);
		return os;
	}

	/// <summary>
	/// online is read as a signed byte with unmarshal_sbyte, matching the sbyte written by marshal.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		roleid = os.unmarshal_long();
		level = os.unmarshal_int();
		online = os.unmarshal_sbyte();
		return os;
	}
	
}
}
