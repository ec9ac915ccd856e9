/*
 * Serves as protocol 1062. It carries invitee and inviter ids, the inviter's name, five ints for
 * hall, room, logic room, mode and music, and a musicex blob. marshal writes the fields in
 * declaration order and unmarshal reads them back in that order. Clone copies the ints and gives
 * both Octets fields their own Clone result.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
/** @class RoomInviteRequest
 */
public class RoomInviteRequest : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 1062;
	/// <summary>
	/// Unlike RoomInvite and RoomInvite_Re, this message puts invitee before inviter on the stream.
	/// Code that builds or reads it must not assume the other order.
	/// </summary>
	public long invitee;
	public long inviter;
	public LANRAREL.Common.Octets invitername;
	public int hallid;
	public int roomid;
	public int logic_roomid;
	public int mode;
	public int music;
	/// <summary>
	/// musicex is carried as raw Octets next to the int music field. This class does not interpret
	/// either one.
	/// </summary>
	public LANRAREL.Common.Octets musicex;
	/// <summary>
	/// The first argument, 1062, matches PROTOCOL_TYPE.
	/// </summary>
	public RoomInviteRequest() : base(1062, 512, 1)
	{
		this.invitee = 0L;
		this.inviter = 0L;
		this.invitername = new LANRAREL.Common.Octets();
		this.hallid = 0;
		this.roomid = 0;
		this.logic_roomid = 0;
		this.mode = 0;
		this.music = 0;
		this.musicex = new LANRAREL.Common.Octets();
	}

	public override object Clone()
	{
		RoomInviteRequest instance = new RoomInviteRequest();
		instance.invitee = this.invitee;
		instance.inviter = this.inviter;
		instance.invitername = (LANRAREL.Common.Octets)(this.invitername.Clone());
		instance.hallid = this.hallid;
		instance.roomid = this.roomid;
		instance.logic_roomid = this.logic_roomid;
		instance.mode = this.mode;
		instance.music = this.music;
		instance.musicex = (LANRAREL.Common.Octets)(this.musicex.Clone());
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.invitee);
		os.marshal(this.inviter);
		os.marshal(this.invitername);
		os.marshal(this.hallid);
		os.marshal(this.roomid);
		os.marshal(this.logic_roomid);
		os.marshal(this.mode);
		os.marshal(this.music);
		os.marshal(this.musicex);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// The reads mirror marshal: two longs, Octets, five ints, then Octets. Dropping or
		// reordering any line misaligns every field after it.
		this.invitee = os.unmarshal_long();
		this.inviter = os.unmarshal_long();
		this.invitername = os.unmarshal_Octets();
		this.hallid = os.unmarshal_int();
		this.roomid = os.unmarshal_int();
		this.logic_roomid = os.unmarshal_int();
		this.mode = os.unmarshal_int();
		this.music = os.unmarshal_int();
		this.musicex = os.unmarshal_Octets();
		return os;
	}
}
}
