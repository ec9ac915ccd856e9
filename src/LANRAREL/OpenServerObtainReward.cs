/*
 * Claim request naming an activity id (int) and a reward slot within it (byte). aid is written
 * before id, and unmarshal reads an int and then a byte in that order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//开服活动领取奖励
	public class OpenServerObtainReward : Command
	{
		public const int COMMAND_TYPE = 2822;

		public int aid; //< 活动ID
		/// <summary>
		/// Declared as a byte, so the reward slot ranges from 0 to 255.
		/// </summary>
		public byte id; //< 这个活动里面的到底是哪个奖励

		public OpenServerObtainReward()
			: base(2822)
		{
			aid = 0;
			id = 0;
		}

		public override object Clone()
		{
			return new OpenServerObtainReward
				{
					aid = aid,
					id = id,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(aid);
			os.marshal(id);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			aid = os.unmarshal_int();
			id = os.unmarshal_byte();
			return os;
		}
	}
}
