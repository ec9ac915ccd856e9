/*
 * Holds three float parameters (wing, bridge, length) and serializes them through an OctetsStream
 * in that order.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GCustomizedNose : MarshalData 
{
	public float wing;
	public float bridge;
	public float length;

	public GCustomizedNose()
	{
		wing = 0f;
		bridge = 0f;
		length = 0f;
	}

	public override Object Clone()
	{
		GCustomizedNose o = new GCustomizedNose();
		o.wing = wing;
		o.bridge = bridge;
		o.length = length;
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(wing);
		os.marshal(bridge);
		os.marshal(length);
		return os;
	}

	/// <summary>
	/// All three fields are floats, so a swapped read would go unnoticed and exchange their values.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		wing = os.unmarshal_float();
		bridge = os.unmarshal_float();
		length = os.unmarshal_float();
		return os;
	}
	
}
}
