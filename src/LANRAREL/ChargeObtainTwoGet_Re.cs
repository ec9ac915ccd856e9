/*
 * Reply of type 2831 with five ints: return code, config id, activity id, today's recharge and the
 * mask of claimed tiers. They are marshaled and unmarshaled in that fixed order. Because every
 * field is an int, misordering would decode silently into the wrong fields rather than fail.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 返回实时的充值活动的信息
	public class ChargeObtainTwoGet_Re : Command
	{
		public int         retcode;	////< ERR_SUCCESS 表示成功，其它表示失败
		public int         id;	////< 配置表中的id
		public int         activity_id;	////< 本次活动ID
		public int         today_charge;	////< 当天充值数量，可以领取对应的每日礼品, 达到某数量可以领取奖励(match.conf中配置)
		public int         obtain_reward_mask;	////< 领取了哪些档次的奖励

		public const int COMMAND_TYPE = 2831;
		public ChargeObtainTwoGet_Re()
			: base( COMMAND_TYPE )
		{
			retcode = 0;
			id = 0;
			activity_id = 0;
			today_charge = 0;
			obtain_reward_mask = 0;
		}
		/// <summary>
		/// All five fields are value types, so Clone copies them directly.
		/// </summary>
		public override object Clone()
		{
			return new ChargeObtainTwoGet_Re( ) { retcode = this.retcode, id = this.id, activity_id = this.activity_id, today_charge = this.today_charge, obtain_reward_mask = this.obtain_reward_mask, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( retcode );
			os.marshal( id );
			os.marshal( activity_id );
			os.marshal( today_charge );
			os.marshal( obtain_reward_mask );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			retcode = os.unmarshal_int( );
			id = os.unmarshal_int( );
			activity_id = os.unmarshal_int( );
			today_charge = os.unmarshal_int( );
			obtain_reward_mask = os.unmarshal_int( );
			return os;
		}
	}
}
