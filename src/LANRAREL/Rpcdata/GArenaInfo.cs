/*
 * Holds a vector of played Arena records and three int counters. The vector is cloned through its
 * own Clone, and it is written and read before the ints.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class GArenaInfo : MarshalData
{
	/// <summary>
	/// unmarshal never reassigns played_arenas; the stream fills the vector made by the constructor
	/// or by Clone.
	/// </summary>
	public LANRAREL.Common.RpcDataVector<Arena> played_arenas;
	public int buff_point;
	public int not_draw_reward_item;
	public int total_arena_score;

	public GArenaInfo()
	{
		played_arenas = new LANRAREL.Common.RpcDataVector<Arena>();
		buff_point = 0;
		not_draw_reward_item = 0;
		total_arena_score = 0;
	}

	public override object Clone()
	{
		return new GArenaInfo()
		{
			played_arenas = (LANRAREL.Common.RpcDataVector<Arena>)this.played_arenas.Clone(),
			buff_point = this.buff_point,
			not_draw_reward_item = this.not_draw_reward_item,
			total_arena_score = this.total_arena_score
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.played_arenas);
		os.marshal(this.buff_point);
		os.marshal(this.not_draw_reward_item);
		os.marshal(this.total_arena_score);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		os.unmarshal(this.played_arenas);
		// The three counters are all ints, so only their read order keeps them from swapping.
		this.buff_point = os.unmarshal_int();
		this.not_draw_reward_item = os.unmarshal_int();
		this.total_arena_score = os.unmarshal_int();
		return os;
	}
}

}
