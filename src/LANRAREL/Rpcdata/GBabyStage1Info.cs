/*
 * Holds eight numeric fields and converts them to and from an OctetsStream. marshal writes the
 * fields in declaration order, and unmarshal reads them back in that same order with matching
 * widths (long, int or byte). Clone builds a new instance and copies each field by assignment.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GBabyStage1Info : MarshalData 
{
	public long id;
	public long owner;
	public int delete_time;
	public int birth_time;
	public byte gender;
	public long parent1_info;
	public long parent2_info;
	public byte astrology;

	public GBabyStage1Info()
	{
		id = 0L;
		owner = 0L;
		delete_time = 0;
		birth_time = 0;
		gender = 0;
		parent1_info = 0L;
		parent2_info = 0L;
		astrology = 0;
	}

	public override Object Clone()
	{
		GBabyStage1Info o = new GBabyStage1Info();
		o.id = id;
		o.owner = owner;
		o.delete_time = delete_time;
		o.birth_time = birth_time;
		o.gender = gender;
		o.parent1_info = parent1_info;
		o.parent2_info = parent2_info;
		o.astrology = astrology;
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(id);
		os.marshal(owner);
		os.marshal(delete_time);
		os.marshal(birth_time);
		os.marshal(gender);
		os.marshal(parent1_info);
		os.marshal(parent2_info);
		os.marshal(astrology);
		return os;
	}

	/// <summary>
	/// Mirrors marshal read for read. Reordering or retyping any one read here misaligns every
	/// field after it. For example, reading gender with unmarshal_int would shift parent1_info,
	/// parent2_info and astrology.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		id = os.unmarshal_long();
		owner = os.unmarshal_long();
		delete_time = os.unmarshal_int();
		birth_time = os.unmarshal_int();
		gender = os.unmarshal_byte();
		parent1_info = os.unmarshal_long();
		parent2_info = os.unmarshal_long();
		astrology = os.unmarshal_byte();
		return os;
	}
	
}
}
