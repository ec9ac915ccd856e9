/*
 * Notification of type 3901 carrying one int item id. marshal and unmarshal move that single int,
 * and Clone copies it into a new instance.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 封测礼物通知
	public class CloseTestRewardNotify : Command
	{
		public int         itemid;	////< 礼物id

		public const int COMMAND_TYPE = 3901;
		public CloseTestRewardNotify()
			: base( COMMAND_TYPE )
		{
			itemid = 0;
		}
		public override object Clone()
		{
			return new CloseTestRewardNotify( ) { itemid = this.itemid, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( itemid );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			itemid = os.unmarshal_int( );
			return os;
		}
	}
}
