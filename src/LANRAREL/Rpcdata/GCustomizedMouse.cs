/*
 * Holds three float parameters (thickness, scale, hight), written and read through an OctetsStream
 * in that order.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GCustomizedMouse : MarshalData 
{
	public float thickness;
	public float scale;
	public float hight;

	public GCustomizedMouse()
	{
		thickness = 0f;
		scale = 0f;
		hight = 0f;
	}

	public override Object Clone()
	{
		GCustomizedMouse o = new GCustomizedMouse();
		o.thickness = thickness;
		o.scale = scale;
		o.hight = hight;
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(thickness);
		os.marshal(scale);
		os.marshal(hight);
		return os;
	}

	/// <summary>
	/// Each read must stay aligned with its write in marshal, since all three values share one
	/// type.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		thickness = os.unmarshal_float();
		scale = os.unmarshal_float();
		hight = os.unmarshal_float();
		return os;
	}
	
}
}
