/*
 * Pairs an int id with an Octets payload, serialized id first. Clone gives the copy its own
 * payload object.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GCosmeticsData : MarshalData 
{
	public int id;
	public Octets data;

	public GCosmeticsData()
	{
		id = 0;
		data = new Octets();
	}

	public override Object Clone()
	{
		GCosmeticsData o = new GCosmeticsData();
		o.id = id;
		o.data = (Octets)data.Clone();
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(id);
		os.marshal(data);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		id = os.unmarshal_int();
		// data is replaced by the object that unmarshal_Octets returns.
		data = os.unmarshal_Octets();
		return os;
	}
	
}
}
