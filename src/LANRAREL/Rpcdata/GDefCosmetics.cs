/*
 * Groups six GCosmeticsData slots and serializes them in the fixed order pupil, eyebrow,
 * eyeshadow, mouth, blusher, tattoo. The slots are written by os.marshal and filled back in place
 * by os.unmarshal, so they must already exist. Clone gives each slot of the copy its own object.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GDefCosmetics : MarshalData 
{
	public GCosmeticsData pupil;
	public GCosmeticsData eyebrow;
	public GCosmeticsData eyeshadow;
	public GCosmeticsData mouth;
	public GCosmeticsData blusher;
	public GCosmeticsData tattoo;

	/// <summary>
	/// Every slot gets an instance here because unmarshal fills these objects and never assigns new
	/// ones.
	/// </summary>
	public GDefCosmetics()
	{
		pupil = new GCosmeticsData();
		eyebrow = new GCosmeticsData();
		eyeshadow = new GCosmeticsData();
		mouth = new GCosmeticsData();
		blusher = new GCosmeticsData();
		tattoo = new GCosmeticsData();
	}

	public override Object Clone()
	{
		GDefCosmetics o = new GDefCosmetics();
		o.pupil = (GCosmeticsData)pupil.Clone();
		o.eyebrow = (GCosmeticsData)eyebrow.Clone();
		o.eyeshadow = (GCosmeticsData)eyeshadow.Clone();
		o.mouth = (GCosmeticsData)mouth.Clone();
		o.blusher = (GCosmeticsData)blusher.Clone();
		o.tattoo = (GCosmeticsData)tattoo.Clone();
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(pupil);
		os.marshal(eyebrow);
		os.marshal(eyeshadow);
		os.marshal(mouth);
		os.marshal(blusher);
		os.marshal(tattoo);
		return os;
	}

	/// <summary>
	/// Each slot is read into its existing object. The order must match marshal, since all six
	/// share one type and a swap would move data between slots.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(pupil);
		os.unmarshal(eyebrow);
		os.unmarshal(eyeshadow);
		os.unmarshal(mouth);
		os.unmarshal(blusher);
		os.unmarshal(tattoo);
		return os;
	}
	
}
}
