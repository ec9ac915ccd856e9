/*
 * Groups five GEquipData slots, from face to shoes, and serializes them in declaration order. The
 * slots are filled in place by os.unmarshal, so the constructor must allocate each one. Clone
 * gives the copy separate slot objects.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GDefEquip : MarshalData 
{
	public GEquipData face;
	public GEquipData hair;
	public GEquipData cloth_upper;
	public GEquipData cloth_lower;
	public GEquipData shoes;

	public GDefEquip()
	{
		face = new GEquipData();
		hair = new GEquipData();
		cloth_upper = new GEquipData();
		cloth_lower = new GEquipData();
		shoes = new GEquipData();
	}

	public override Object Clone()
	{
		GDefEquip o = new GDefEquip();
		o.face = (GEquipData)face.Clone();
		o.hair = (GEquipData)hair.Clone();
		o.cloth_upper = (GEquipData)cloth_upper.Clone();
		o.cloth_lower = (GEquipData)cloth_lower.Clone();
		o.shoes = (GEquipData)shoes.Clone();
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(face);
		os.marshal(hair);
		os.marshal(cloth_upper);
		os.marshal(cloth_lower);
		os.marshal(shoes);
		return os;
	}

	/// <summary>
	/// Each slot is read into the object made in the constructor. All five share one type, so the
	/// order here must follow marshal.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(face);
		os.unmarshal(hair);
		os.unmarshal(cloth_upper);
		os.unmarshal(cloth_lower);
		os.unmarshal(shoes);
		return os;
	}
	
}
}
