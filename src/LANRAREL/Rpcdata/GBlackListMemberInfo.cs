/*
 * Pairs a long identifier with a name stored as Octets, and serializes both through an
 * OctetsStream, rid first.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GBlackListMemberInfo : MarshalData 
{
	public long rid;
	public Octets name;

	public GBlackListMemberInfo()
	{
		rid = 0L;
		name = new Octets();
	}

	public override Object Clone()
	{
		GBlackListMemberInfo o = new GBlackListMemberInfo();
		o.rid = rid;
		o.name = (Octets)name.Clone();
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(rid);
		os.marshal(name);
		return os;
	}

	/// <summary>
	/// Reads rid, then replaces name with the Octets object returned by unmarshal_Octets.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		rid = os.unmarshal_long();
		name = os.unmarshal_Octets();
		return os;
	}
	
}
}
