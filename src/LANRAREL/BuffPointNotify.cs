/*
 * Notification of type 4250 carrying the player's buff points and a server time. Both are ints,
 * written and read in that order, and a new instance holds zero in each.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 玩家现有的增益点
	public class BuffPointNotify : Command
	{
		public int         buff_point;	////< 增益点
		public int         server_time;	////< 当前时间

		public const int COMMAND_TYPE = 4250;
		public BuffPointNotify()
			: base( COMMAND_TYPE )
		{
			buff_point = 0;
			server_time = 0;
		}
		public override object Clone()
		{
			return new BuffPointNotify( ) { buff_point = this.buff_point, server_time = this.server_time, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( buff_point );
			os.marshal( server_time );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			buff_point = os.unmarshal_int( );
			server_time = os.unmarshal_int( );
			return os;
		}
	}
}
