/*
 * Reply of type 2403 with a single int error code. marshal and unmarshal move only that int, and a
 * new instance starts at zero, the success value.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 回应购买集星榜前N计数
	public class CollectStarBuy_Re : Command
	{
		public int         retcode;	////< 错误码，0表示购买成功。如果返回码为１（NoEnoughCash）表示元宝不够；

		public const int COMMAND_TYPE = 2403;
		public CollectStarBuy_Re()
			: base( COMMAND_TYPE )
		{
			retcode = 0;
		}
		public override object Clone()
		{
			return new CollectStarBuy_Re( ) { retcode = this.retcode, };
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
