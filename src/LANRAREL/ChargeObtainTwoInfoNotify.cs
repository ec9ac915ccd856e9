/*
 * Notification of type 2838 carrying the config id, today's recharge and the claimed-tier mask,
 * which are the 2831 reply's fields minus the return code and activity id. marshal and unmarshal
 * use the order id, today_charge, obtain_reward_mask, and a fresh instance holds zero in each.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 通知充值活动信息
	public class ChargeObtainTwoInfoNotify : Command
	{
		public int         id;	////< 配置表中的id
		public int         today_charge;	////< 当天充值数量，可以领取对应的每日礼品, 达到某数量可以领取奖励(match.conf中配置)
		public int         obtain_reward_mask;	////< 领取了哪些档次的奖励

		public const int COMMAND_TYPE = 2838;
		public ChargeObtainTwoInfoNotify()
			: base( COMMAND_TYPE )
		{
			id = 0;
			today_charge = 0;
			obtain_reward_mask = 0;
		}
		public override object Clone()
		{
			return new ChargeObtainTwoInfoNotify( ) { id = this.id, today_charge = this.today_charge, obtain_reward_mask = this.obtain_reward_mask, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( id );
			os.marshal( today_charge );
			os.marshal( obtain_reward_mask );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			id = os.unmarshal_int( );
			today_charge = os.unmarshal_int( );
			obtain_reward_mask = os.unmarshal_int( );
			return os;
		}
	}
}
