/*
 * Reply of type 2405 consisting of one int error code, written and read alone. It has the same
 * one-int layout as the 2403 reply and is told apart only by its command type.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 回应把集星兑换成绑定币
	public class CollectStarConvertBindCash_Re : Command
	{
		public int         retcode;	////< 错误码，0表示兑换成功。如果错误码为１（LessThenTopN）表示不在集星榜top n中

		public const int COMMAND_TYPE = 2405;
		public CollectStarConvertBindCash_Re()
			: base( COMMAND_TYPE )
		{
			retcode = 0;
		}
		public override object Clone()
		{
			return new CollectStarConvertBindCash_Re( ) { retcode = this.retcode, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( retcode );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			retcode = os.unmarshal_int( );
			return os;
		}
	}
}
