/*
 * Reply that echoes the activity id and reward slot with a result code in front: int retcode, int
 * aid, byte id, read back in the same sequence.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//开服活动领取奖励结果
	public class OpenServerObtainReward_Re : Command
	{
		public const int COMMAND_TYPE = 2823;

		public int retcode;
		public int aid; //< 活动ID
		public byte id; //< 这个活动里面的到底是哪个奖励

		public OpenServerObtainReward_Re()
			: base(2823)
		{
			retcode = 0;
			aid = 0;
			id = 0;
		}

		public override object Clone()
		{
			return new OpenServerObtainReward_Re
				{
					retcode = retcode,
					aid = aid,
					id = id,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(aid);
			os.marshal(id);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			aid = os.unmarshal_int();
			// Read with unmarshal_byte to match the byte written by marshal; an int read here
			// would misalign the stream.
			id = os.unmarshal_byte();
			return os;
		}
	}
}
