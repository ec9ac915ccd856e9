/*
 * Holds five fields (a long identifier, two sbyte values, an Octets name and an int time) and
 * moves them to and from an OctetsStream. Reads and writes run in the same order, and Clone gives
 * the copy its own name object.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GContactListMemberInfo : MarshalData 
{
	public long rid;
	public sbyte lineid;
	public Octets name;
	public int contact_time;
	public sbyte initiative;

	public GContactListMemberInfo()
	{
		rid = 0L;
		lineid = 0;
		name = new Octets();
		contact_time = 0;
		initiative = 0;
	}

	public override Object Clone()
	{
		GContactListMemberInfo o = new GContactListMemberInfo();
		o.rid = rid;
		o.lineid = lineid;
		o.name = (Octets)name.Clone();
		o.contact_time = contact_time;
		o.initiative = initiative;
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(rid);
		os.marshal(lineid);
		os.marshal(name);
		os.marshal(contact_time);
		os.marshal(initiative);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		rid = os.unmarshal_long();
		// lineid and initiative are signed bytes and must be read with unmarshal_sbyte to match
		// their writes.
		lineid = os.unmarshal_sbyte();
		name = os.unmarshal_Octets();
		contact_time = os.unmarshal_int();
		initiative = os.unmarshal_sbyte();
		return os;
	}
	
}
}
