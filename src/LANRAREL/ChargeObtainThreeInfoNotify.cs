/*
 * Notification of type 2839 that pushes the same config id, total recharge and reward index as the
 * 2833 reply, without the return code or activity id. Its three ints are marshaled and unmarshaled
 * in the order id, total_charge, obtain_reward_nums, and a new instance holds zero in each.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 通知充值活动信息
	public class ChargeObtainThreeInfoNotify : Command
	{
		public int         id;	////< 配置表中的id
		public int         total_charge;	////< 总共充值的数量
		public int         obtain_reward_nums;	////< 配置的奖励表索引,领取下表索引值的奖励，上次领取到上表索引值，这次领取会清掉，然后重新开始领取

		public const int COMMAND_TYPE = 2839;
		public ChargeObtainThreeInfoNotify()
			: base( COMMAND_TYPE )
		{
			id = 0;
			total_charge = 0;
			obtain_reward_nums = 0;
		}
		public override object Clone()
		{
			return new ChargeObtainThreeInfoNotify( ) { id = this.id, total_charge = this.total_charge, obtain_reward_nums = this.obtain_reward_nums, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( id );
			os.marshal( total_charge );
			os.marshal( obtain_reward_nums );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			id = os.unmarshal_int( );
			total_charge = os.unmarshal_int( );
			obtain_reward_nums = os.unmarshal_int( );
			return os;
		}
	}
}
