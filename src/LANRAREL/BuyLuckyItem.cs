/*
 * Purchase request of type 4510 carrying an item id and a count, both ints, written and read in
 * that order. Neither field is range-checked by this class, so rules such as the single-unit limit
 * for timed items are not enforced here.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 购买奖劵物品
	public class BuyLuckyItem : Command
	{
		public int         id;	////< 要购买的物品ID
		public int         num;	////< 要购买的物品数量， 如果是时限的，只能购买1个，并且持续时间需加上数量乘时限时间

		public const int COMMAND_TYPE = 4510;
		public BuyLuckyItem()
			: base( COMMAND_TYPE )
		{
			id = 0;
			num = 0;
		}
		public override object Clone()
		{
			return new BuyLuckyItem( ) { id = this.id, num = this.num, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( id );
			os.marshal( num );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			id = os.unmarshal_int( );
			num = os.unmarshal_int( );
			return os;
		}
	}
}
