/*
 * Request carrying one sbyte award_index, written and read with the sbyte overloads; the
 * constructor starts it at 0.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	// 领取进度奖励
	public class PlayerScheduleAward : Command
	{
		public const int COMMAND_TYPE = 2033;

		/// <summary>
		/// Declared as an sbyte, so the index ranges from -128 to 127.
		/// </summary>
		public sbyte award_index;

		public PlayerScheduleAward()
			: base(2033)
		{
			award_index = 0;
		}

		public override object Clone()
		{
			return new PlayerScheduleAward
				{
					award_index = award_index,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(award_index);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			award_index = os.unmarshal_sbyte();
			return os;
		}
	}
}
