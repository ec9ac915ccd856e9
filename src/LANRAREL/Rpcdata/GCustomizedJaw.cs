/*
 * Holds three float parameters (width, protusion, length), serialized in that order through an
 * OctetsStream.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GCustomizedJaw : MarshalData 
{
	public float width;
	public float protusion;
	public float length;

	public GCustomizedJaw()
	{
		width = 0f;
		protusion = 0f;
		length = 0f;
	}

	public override Object Clone()
	{
		GCustomizedJaw o = new GCustomizedJaw();
		o.width = width;
		o.protusion = protusion;
		o.length = length;
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(width);
		os.marshal(protusion);
		os.marshal(length);
		return os;
	}

	/// <summary>
	/// Reads width, protusion and length in the order marshal writes them; the fields have no other
	/// separator.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		width = os.unmarshal_float();
		protusion = os.unmarshal_float();
		length = os.unmarshal_float();
		return os;
	}
	
}
}
