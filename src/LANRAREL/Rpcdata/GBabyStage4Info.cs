/*
 * Holds a seventeen-field record: a name stored as Octets plus long, int, short and byte values.
 * It is serialized to and from an OctetsStream. marshal and unmarshal share one field order, and
 * each read uses the same width as the matching write. The order therefore works as a wire layout,
 * and both methods must be edited together. Clone copies the value fields and clones name.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GBabyStage4Info : MarshalData 
{
	public long id;
	public long owner;
	public int delete_time;
	public byte gender;
	public Octets name;
	public int birth_time;
	public byte astrology;
	public int energy_value;
	public int talent_value;
	public int last_feed_time;
	public int feed_colddown_time;
	public int today_feed_count;
	public long parent1_info;
	public long parent2_info;
	public short talent_level;
	public short wingid;
	public byte unactive_wing;

	/// <summary>
	/// Every number starts at zero and name at a new Octets. That way Clone and marshal can call
	/// into name on a freshly built instance.
	/// </summary>
	public GBabyStage4Info()
	{
		id = 0L;
		owner = 0L;
		delete_time = 0;
		gender = 0;
		name = new Octets();
		birth_time = 0;
		astrology = 0;
		energy_value = 0;
		talent_value = 0;
		last_feed_time = 0;
		feed_colddown_time = 0;
		today_feed_count = 0;
		parent1_info = 0L;
		parent2_info = 0L;
		talent_level = 0;
		wingid = 0;
		unactive_wing = 0;
	}

	public override Object Clone()
	{
		var o = new GBabyStage4Info();
		o.id = id;
		o.owner = owner;
		o.delete_time = delete_time;
		o.gender = gender;
		// name is the only reference field, so it is the only one cloned. The other sixteen fields
		// are value types copied by assignment.
		o.name = (Octets)name.Clone();
		o.birth_time = birth_time;
		o.astrology = astrology;
		o.energy_value = energy_value;
		o.talent_value = talent_value;
		o.last_feed_time = last_feed_time;
		o.feed_colddown_time = feed_colddown_time;
		o.today_feed_count = today_feed_count;
		o.parent1_info = parent1_info;
		o.parent2_info = parent2_info;
		o.talent_level = talent_level;
		o.wingid = wingid;
		o.unactive_wing = unactive_wing;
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
		os.marshal(energy_value);
		os.marshal(talent_value);
		os.marshal(last_feed_time);
		os.marshal(feed_colddown_time);
		os.marshal(today_feed_count);
		os.marshal(parent1_info);
		os.marshal(parent2_info);
		os.marshal(talent_level);
		os.marshal(wingid);
		os.marshal(unactive_wing);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		id = os.unmarshal_long();
		owner = os.unmarshal_long();
		delete_time = os.unmarshal_int();
		gender = os.unmarshal_byte();
		// name takes the object returned by unmarshal_Octets. The constructor's instance is
		// replaced, not reused.
		name = os.unmarshal_Octets();
		birth_time = os.unmarshal_int();
		astrology = os.unmarshal_byte();
		energy_value = os.unmarshal_int();
		talent_value = os.unmarshal_int();
		last_feed_time = os.unmarshal_int();
		feed_colddown_time = os.unmarshal_int();
		today_feed_count = os.unmarshal_int();
		parent1_info = os.unmarshal_long();
		parent2_info = os.unmarshal_long();
		// talent_level and wingid are shorts and must be read with unmarshal_short. unactive_wing
		// follows as a single byte, matching the three writes that end marshal.
		talent_level = os.unmarshal_short();
		wingid = os.unmarshal_short();
		unactive_wing = os.unmarshal_byte();
		return os;
	}
	
}
}
