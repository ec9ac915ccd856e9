/*
 * Holds an unsigned color and one reserved int, serialized in that order through an OctetsStream.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GCosmeticsContent : MarshalData 
{
	public uint color;
	public int reserved1;

	public GCosmeticsContent()
	{
		color = 0u;
		reserved1 = 0;
	}

	public override Object Clone()
	{
		GCosmeticsContent o = new GCosmeticsContent();
		o.color = color;
		o.reserved1 = reserved1;
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(color);
		os.marshal(reserved1);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		// color is read as unsigned with unmarshal_uint, while reserved1 uses the signed int
		// reader, matching the types passed to marshal.
		color = os.unmarshal_uint();
		reserved1 = os.unmarshal_int();
		return os;
	}
	
}
}
