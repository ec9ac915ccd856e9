/*
 * Holds three byte fields (id, finish_num, status), serialized in that order through an
 * OctetsStream.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GEncounterEvent : MarshalData 
{
	public byte id;
	public byte finish_num;
	public byte status;

	public GEncounterEvent()
	{
		id = 0;
		finish_num = 0;
		status = 0;
	}

	public override Object Clone()
	{
		GEncounterEvent o = new GEncounterEvent();
		o.id = id;
		o.finish_num = finish_num;
		o.status = status;
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(id);
		os.marshal(finish_num);
		os.marshal(status);
		return os;
	}

	/// <summary>
	/// Reads each field with unmarshal_byte in the order marshal writes them.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		id = os.unmarshal_byte();
		finish_num = os.unmarshal_byte();
		status = os.unmarshal_byte();
		return os;
	}
	
}
}
