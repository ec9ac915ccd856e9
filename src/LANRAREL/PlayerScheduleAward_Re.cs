/*
 * Reply with an int result code followed by the sbyte award index; unmarshal reads an int and then
 * an sbyte to match.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	// 领取进度奖励返回
	public class PlayerScheduleAward_Re : Command
	{
		public const int COMMAND_TYPE = 2034;

		public int retcode;
		public sbyte award_index;

		public PlayerScheduleAward_Re()
			: base(2034)
		{
			retcode = 0;
			award_index = 0;
		}

		public override object Clone()
		{
			return new PlayerScheduleAward_Re
				{
					retcode = retcode,
					award_index = award_index,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(award_index);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			// retcode must be read first, because marshal writes it first.
			retcode = os.unmarshal_int();
			award_index = os.unmarshal_sbyte();
			return os;
		}
	}
}
