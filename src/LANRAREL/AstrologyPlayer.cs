/*
 * Describes a player: a long role id, byte gender and age, name and city as Octets, a short level,
 * a byte VIP level and an int server id. marshal writes the fields in that order and unmarshal
 * reads them back with the matching typed readers. Clone copies the scalars and takes both Octets
 * through their own Clone.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class AstrologyPlayer
 */
public class AstrologyPlayer : LANRAREL.Common.MarshalData
{
	public long roleid;
	/// <summary>
	/// gender, age and vip_level are bytes, ranging from 0 to 255. Each is read back with
	/// unmarshal_byte.
	/// </summary>
	public byte gender;
	public byte age;
	/// <summary>
	/// name and city are raw byte buffers. This class does not choose or check any text encoding
	/// for them.
	/// </summary>
	public LANRAREL.Common.Octets name;
	public LANRAREL.Common.Octets city;
	/// <summary>
	/// A short, so level ranges from -32768 to 32767. It uses the short overload and
	/// unmarshal_short.
	/// </summary>
	public short level;
	public byte vip_level;
	public int serverid;
	public AstrologyPlayer()
	{
		this.roleid = 0L;
		this.gender = 0;
		this.age = 0;
		this.name = new LANRAREL.Common.Octets();
		this.city = new LANRAREL.Common.Octets();
		this.level = 0;
		this.vip_level = 0;
		this.serverid = 0;
	}

	public override object Clone()
	{
		AstrologyPlayer instance = new AstrologyPlayer();
		instance.roleid = this.roleid;
		instance.gender = this.gender;
		instance.age = this.age;
		instance.name = (LANRAREL.Common.Octets)(this.name.Clone());
		instance.city = (LANRAREL.Common.Octets)(this.city.Clone());
		instance.level = this.level;
		instance.vip_level = this.vip_level;
		instance.serverid = this.serverid;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.roleid);
		os.marshal(this.gender);
		os.marshal(this.age);
		os.marshal(this.name);
		os.marshal(this.city);
		os.marshal(this.level);
		os.marshal(this.vip_level);
		os.marshal(this.serverid);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.roleid = os.unmarshal_long();
		this.gender = os.unmarshal_byte();
		this.age = os.unmarshal_byte();
		// name and city are replaced by the Octets that unmarshal_Octets returns, and they are
		// read in the same order marshal writes them.
		this.name = os.unmarshal_Octets();
		this.city = os.unmarshal_Octets();
		this.level = os.unmarshal_short();
		this.vip_level = os.unmarshal_byte();
		this.serverid = os.unmarshal_int();
		return os;
	}
}
}
}
