/*
 * Notification of type 2004 carrying a single int amount. marshal and unmarshal each move just
 * that int, and a fresh instance reports zero until a value is read.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 绑定点卷通知
	public class BindCashNotify : Command
	{
		public int         cash;	////< 绑定点卷数量

		public const int COMMAND_TYPE = 2004;
		public BindCashNotify()
			: base( COMMAND_TYPE )
		{
			cash = 0;
		}
		public override object Clone()
		{
			return new BindCashNotify( ) { cash = this.cash, };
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
