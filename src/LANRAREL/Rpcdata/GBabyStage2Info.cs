/*
 * Holds a thirteen-field record that mixes numbers with a name stored as Octets, and moves it to
 * and from an OctetsStream. marshal and unmarshal walk the fields in one shared order. Any field
 * that is added, removed or retyped must change at the same position in both methods. Clone gives
 * the copy its own name object; it does not share the reference.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GBabyStage2Info : MarshalData 
{
	public long id;
	public long owner;
	public int delete_time;
	public byte gender;
	public Octets name;
	public int birth_time;
	public byte astrology;
	public int growth_value;
	public int last_feed_time;
	public int feed_colddown_time;
	public int today_feed_count;
	public long parent1_info;
	public long parent2_info;

	/// <summary>
	/// name starts as a new Octets, not null. Clone and marshal call into it directly and would
	/// throw on a null reference.
	/// </summary>
	public GBabyStage2Info()
	{
		id = 0L;
		owner = 0L;
		delete_time = 0;
		gender = 0;
		name = new Octets();
		birth_time = 0;
		astrology = 0;
		growth_value = 0;
		last_feed_time = 0;
		feed_colddown_time = 0;
		today_feed_count = 0;
		parent1_info = 0L;
		parent2_info = 0L;
	}

	public override Object Clone()
	{
		GBabyStage2Info o = new GBabyStage2Info();
		o.id = id;
		o.owner = owner;
		o.delete_time = delete_time;
		o.gender = gender;
		// name is a reference type, so it goes through its own Clone. Each other field is a value
		// type and is copied by plain assignment.
		o.name = (Octets)name.Clone();
		o.birth_time = birth_time;
		o.astrology = astrology;
		o.growth_value = growth_value;
		o.last_feed_time = last_feed_time;
		o.feed_colddown_time = feed_colddown_time;
		o.today_feed_count = today_feed_count;
		o.parent1_info = parent1_info;
		o.parent2_info = parent2_info;
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(id);
		os.marshal(owner);
		os.marshal(delete_time);
		os.marshal(gender);
		os.marshal(name);
		os.marshal(birth_time);
		os.marshal(astrology);
		os.marshal(growth_value);
		os.marshal(last_feed_time);
		os.marshal(feed_colddown_time);
		os.marshal(today_feed_count);
		os.marshal(parent1_info);
		os.marshal(parent2_info);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		id = os.unmarshal_long();
		owner = os.unmarshal_long();
		delete_time = os.unmarshal_int();
		gender = os.unmarshal_byte();
		// Unlike the nested objects in other records, name is replaced here by whatever
		// unmarshal_Octets returns. The instance made in the constructor is dropped, not filled.
		name = os.unmarshal_Octets();
		birth_time = os.unmarshal_int();
		astrology = os.unmarshal_byte();
		growth_value = os.unmarshal_int();
		last_feed_time = os.unmarshal_int();
		feed_colddown_time = os.unmarshal_int();
		today_feed_count = os.unmarshal_int();
		parent1_info = os.unmarshal_long();
		parent2_info = os.unmarshal_long();
		return os;
	}
	
}
}
