/*
 * Describes a baby in a room: two long ids, a byte smooth value and a vector of GInventory items.
 * marshal writes them in that order, with the vector last, and unmarshal reads them back the same
 * way. Clone copies the scalars and takes the vector through its own Clone.
 */
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class BabyRoomInfo
 */
public class BabyRoomInfo : LANRAREL.Common.MarshalData
{
	public long babyid;
	public long inviter_roleid;
	/// <summary>
	/// A byte, so it ranges from 0 to 255. It is read with unmarshal_byte.
	/// </summary>
	public byte baby_smooth;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GInventory> baby_equipment;
	public BabyRoomInfo()
	{
		this.babyid = 0L;
		this.inviter_roleid = 0L;
		this.baby_smooth = 0;
		// Created here because unmarshal fills this vector in place rather than replacing it.
		this.baby_equipment = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GInventory>();
	}

	public override object Clone()
	{
		BabyRoomInfo instance = new BabyRoomInfo();
		instance.babyid = this.babyid;
		instance.inviter_roleid = this.inviter_roleid;
		instance.baby_smooth = this.baby_smooth;
		instance.baby_equipment = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GInventory>)(this.baby_equipment.Clone());
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.babyid);
		os.marshal(this.inviter_roleid);
		os.marshal(this.baby_smooth);
		os.marshal(this.baby_equipment);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.babyid = os.unmarshal_long();
		this.inviter_roleid = os.unmarshal_long();
		this.baby_smooth = os.unmarshal_byte();
		// The equipment vector comes last, so its element count decides where this record ends on
		// the stream.
		os.unmarshal(this.baby_equipment);
		return os;
	}
}
}
}
