/*
 * Reply of type 2833 made of five ints: return code, config table id, activity id, total recharge
 * and reward index. marshal and unmarshal move them in exactly that order. Because all five are
 * read the same way, a swapped pair would decode without error but put values into the wrong
 * fields.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 返回新的元旦充值活动的信息
	public class ChargeObtainThreeGet_Re : Command
	{
		public int         retcode;	////< ERR_SUCCESS 表示成功，其它表示失败
		public int         id;	////< 配置表中的id
		public int         activity_id;	////< 本次活动ID
		public int         total_charge;	////< 总共充值的数量
		public int         obtain_reward_nums;	////< 配置的奖励表索引,领取下表索引值的奖励，上次领取到上表索引值，这次领取会清掉，然后重新开始领取

		public const int COMMAND_TYPE = 2833;
		public ChargeObtainThreeGet_Re()
			: base( COMMAND_TYPE )
		{
			retcode = 0;
			id = 0;
			activity_id = 0;
			total_charge = 0;
			obtain_reward_nums = 0;
		}
		/// <summary>
		/// Every field is a value type, so Clone copies them directly with no nested Clone calls.
		/// </summary>
		public override object Clone()
		{
			return new ChargeObtainThreeGet_Re( ) { retcode = this.retcode, id = this.id, activity_id = this.activity_id, total_charge = this.total_charge, obtain_reward_nums = this.obtain_reward_nums, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( retcode );
			os.marshal( id );
			os.marshal( activity_id );
			os.marshal( total_charge );
			os.marshal( obtain_reward_nums );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			retcode = os.unmarshal_int( );
			id = os.unmarshal_int( );
			activity_id = os.unmarshal_int( );
			total_charge = os.unmarshal_int( );
			obtain_reward_nums = os.unmarshal_int( );
			return os;
		}
	}
}
