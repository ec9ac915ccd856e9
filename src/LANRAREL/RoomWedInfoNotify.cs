/*
 * Carries a room notification about two parties and the room itself. Each party has a long id, a
 * name held as Octets and a gender byte. After them come a type byte, a close time and a total
 * bless value. marshal writes the fields in declaration order and unmarshal reads them in that
 * same order, so the two methods must change together.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class RoomWedInfoNotify : Command
{
	public const int COMMAND_TYPE = 3100;
	
	public int roomid;
	public long owner;
	public Octets owner_name;
	public byte owner_gender;
	public long lover;
	public Octets lover_name;
	public byte lover_gender;
	public byte lover_type;
	public int close_time;
	public int total_bless_value;

	public RoomWedInfoNotify() : base(3100)
	{
		roomid = 0;
		owner = 0;
		owner_name = new Octets();
		owner_gender = 0;
		lover = 0;
		lover_name = new Octets();
		lover_gender = 0;
		lover_type = 0;
		close_time = 0;
		total_bless_value = 0;
	}

	/// <summary>
	/// The two Octets names are copied through Octets.Clone instead of plain assignment; every
	/// other field is a value type and is copied directly.
	/// </summary>
	public override object Clone()
	{
		RoomWedInfoNotify g = new RoomWedInfoNotify();
		g.roomid = roomid;
		g.owner = owner;
		g.owner_name = (Octets)owner_name.Clone();
		g.owner_gender = owner_gender;
		g.lover = lover;
		g.lover_name = (Octets)lover_name.Clone();
		g.lover_gender = lover_gender;
		g.lover_type = lover_type;
		g.close_time = close_time;
		g.total_bless_value = total_bless_value;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(roomid);
		os.marshal(owner);
		os.marshal(owner_name);
		os.marshal(owner_gender);
		os.marshal(lover);
		os.marshal(lover_name);
		os.marshal(lover_gender);
		os.marshal(lover_type);
		os.marshal(close_time);
		os.marshal(total_bless_value);
		return os;
	}

	/// <summary>
	/// Reads int, long, Octets and byte in the exact sequence marshal wrote them; any mismatch
	/// would misalign every later field.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		roomid = os.unmarshal_int();
		owner = os.unmarshal_long();
		owner_name = os.unmarshal_Octets();
		owner_gender = os.unmarshal_byte();
		lover = os.unmarshal_long();
		lover_name = os.unmarshal_Octets();
		lover_gender = os.unmarshal_byte();
		lover_type = os.unmarshal_byte();
		close_time = os.unmarshal_int();
		total_bless_value = os.unmarshal_int();
		return os;
	}
}

}
