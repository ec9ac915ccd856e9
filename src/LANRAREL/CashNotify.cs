/*
 * Notification of type 2003 with one int amount. It has the same single-int layout as the 2004
 * bound-cash notification and differs only in its command type.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 点卷通知
	public class CashNotify : Command
	{
		public int         cash;	////< 点卷数量

		public const int COMMAND_TYPE = 2003;
		public CashNotify()
			: base( COMMAND_TYPE )
		{
			cash = 0;
		}
		public override object Clone()
		{
			return new CashNotify( ) { cash = this.cash, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( cash );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			cash = os.unmarshal_int( );
			return os;
		}
	}
}
