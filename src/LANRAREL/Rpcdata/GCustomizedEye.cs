/*
 * Holds four float parameters and serializes them in the fixed order scale, hight, space, slant.
 * Clone copies each value.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GCustomizedEye : MarshalData 
{
	public float scale;
	public float hight;
	public float space;
	public float slant;

	public GCustomizedEye()
	{
		scale = 0f;
		hight = 0f;
		space = 0f;
		slant = 0f;
	}

	public override Object Clone()
	{
		GCustomizedEye o = new GCustomizedEye();
		o.scale = scale;
		o.hight = hight;
		o.space = space;
		o.slant = slant;
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(scale);
		os.marshal(hight);
		os.marshal(space);
		os.marshal(slant);
		return os;
	}

	/// <summary>
	/// Reads the four floats back in the order marshal wrote them; swapping two reads would
	/// exchange their values silently.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		scale = os.unmarshal_float();
		hight = os.unmarshal_float();
		space = os.unmarshal_float();
		slant = os.unmarshal_float();
		return os;
	}
	
}
}
