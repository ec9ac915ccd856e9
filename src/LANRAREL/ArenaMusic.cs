/*
 * Links an arena id to a music id as two ints. marshal writes arenaid then musicid, unmarshal
 * reads them back in that order, and Clone copies both values.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class ArenaMusic
 */
public class ArenaMusic : LANRAREL.Common.MarshalData
{
	public int arenaid;
	public int musicid;
	public ArenaMusic()
	{
		this.arenaid = 0;
		this.musicid = 0;
	}

	public override object Clone()
	{
		ArenaMusic instance = new ArenaMusic();
		instance.arenaid = this.arenaid;
		instance.musicid = this.musicid;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.arenaid);
		os.marshal(this.musicid);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.arenaid = os.unmarshal_int();
		this.musicid = os.unmarshal_int();
		return os;
	}
}
}
}
