/*
 * Reply of type 4511 holding only an int return code. marshal and unmarshal move that one int, and
 * a new instance starts at zero.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	public class BuyLuckyItem_Re : Command
	{
		public int         retcode;	////< 返回 ERR_SUCCESS表示成功，否则失败

		public const int COMMAND_TYPE = 4511;
		public BuyLuckyItem_Re()
			: base( COMMAND_TYPE )
		{
			retcode = 0;
		}
		public override object Clone()
		{
			return new BuyLuckyItem_Re( ) { retcode = this.retcode, };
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
