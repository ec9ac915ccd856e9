/*
 * Request of type 2832 with no payload. marshal and unmarshal leave the stream untouched, so the
 * command type alone identifies it, and Clone just returns a new instance.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 请求获取新的元旦充值活动的信息
	public class ChargeObtainThreeGet : Command
	{

		public const int COMMAND_TYPE = 2832;
		public ChargeObtainThreeGet()
			: base( COMMAND_TYPE )
		{
		}
		public override object Clone()
		{
			ChargeObtainThreeGet g = new ChargeObtainThreeGet( ) ;
			return g;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			return os;
		}
	}
}
