/*
 * Holds two reserved int fields and serializes them in order through an OctetsStream. Clone copies
 * both values.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GEquipContent : MarshalData 
{
	public int reserved1;
	public int reserved2;

	public GEquipContent()
	{
		reserved1 = 0;
		reserved2 = 0;
	}

	public override Object Clone()
	{
		GEquipContent o = new GEquipContent();
		o.reserved1 = reserved1;
		o.reserved2 = reserved2;
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(reserved1);
		os.marshal(reserved2);
		return os;
	}

	/// <summary>
	/// Reads reserved1 and then reserved2, mirroring the two writes in marshal.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		reserved1 = os.unmarshal_int();
		reserved2 = os.unmarshal_int();
		return os;
	}
	
}
}
