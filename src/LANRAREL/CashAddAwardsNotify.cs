/*
 * Notification of type 2023 with the cumulative recharge amount, the number of claimable awards
 * and an int vector of claimed award indices. The two ints come before the vector in both marshal
 * and unmarshal. The vector is filled in place, and Clone gives the copy its own cloned vector.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 累充奖励信息
	public class CashAddAwardsNotify : Command
	{
		public int         cash_add;	////< 累充数
		public int         can_award_count;	////< 可领奖次数
		public IntVector   got_awards;	////< 已领奖索引列表(of TCashAwardRecord)

		public const int COMMAND_TYPE = 2023;
		public CashAddAwardsNotify()
			: base( COMMAND_TYPE )
		{
			cash_add = 0;
			can_award_count = 0;
			got_awards = new IntVector();
		}
		public override object Clone()
		{
			return new CashAddAwardsNotify( ) { cash_add = this.cash_add, can_award_count = this.can_award_count, got_awards = (IntVector)this.got_awards.Clone(), };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( cash_add );
			os.marshal( can_award_count );
			os.marshal(got_awards);
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			cash_add = os.unmarshal_int( );
			can_award_count = os.unmarshal_int( );
			os.unmarshal(got_awards);
			return os;
		}
	}
}
