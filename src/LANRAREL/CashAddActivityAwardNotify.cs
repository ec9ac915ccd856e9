/*
 * Notification of type 2010 reporting a recharge activity award: activity type, amount added,
 * bound cash obtained and a vector of obtained items. Fields go on the wire as sbyte, int, int,
 * then the item vector, which unmarshal fills in place.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 充值活动奖励
	public class CashAddActivityAwardNotify : Command
	{
		/// <summary>
		/// Both the field initializer and the constructor set this to 1, so an instance that is
		/// never unmarshaled reports type 1 rather than 0.
		/// </summary>
		public sbyte        activity_type = 1;	////< 活动类型
		public int         cash_add;	////< 充值金额
		public int         obtain_bindcash;	////< 获得绑定元宝
		public RpcDataVector<GPair>  obtain_items;	////< 获得的物品<id, 数量>

		public const int COMMAND_TYPE = 2010;
		public CashAddActivityAwardNotify()
			: base( COMMAND_TYPE )
		{
			activity_type = 1;
			cash_add = 0;
			obtain_bindcash = 0;
			obtain_items = new RpcDataVector<GPair >();
		}
		public override object Clone()
		{
			return new CashAddActivityAwardNotify( ) { activity_type = this.activity_type, cash_add = this.cash_add, obtain_bindcash = this.obtain_bindcash, obtain_items = (RpcDataVector<GPair> )this.obtain_items.Clone(), };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( activity_type );
			os.marshal( cash_add );
			os.marshal( obtain_bindcash );
			os.marshal(obtain_items);
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			activity_type = os.unmarshal_sbyte( );
			cash_add = os.unmarshal_int( );
			obtain_bindcash = os.unmarshal_int( );
			os.unmarshal(obtain_items);
			return os;
		}
	}
}
