/*
 * Pairs a byte index with an Octets title string, serialized index first. Clone gives the copy its
 * own string object.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GFactionOfficerTitle : MarshalData 
{
	public byte title_index;
	public Octets title_str;

	public GFactionOfficerTitle()
	{
		title_index = 0;
		title_str = new Octets();
	}

	public override Object Clone()
	{
		GFactionOfficerTitle o = new GFactionOfficerTitle();
		o.title_index = title_index;
		o.title_str = (Octets)title_str.Clone();
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(title_index);
		os.marshal(title_str);
		return os;
	}

	/// <summary>
	/// title_str is reassigned from unmarshal_Octets after the index byte is read.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		title_index = os.unmarshal_byte();
		title_str = os.unmarshal_Octets();
		return os;
	}
	
}
}
