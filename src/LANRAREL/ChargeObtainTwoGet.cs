/*
 * Empty request of type 2830. marshal and unmarshal return the stream unchanged, so only the
 * command type identifies it, and Clone yields a new blank instance.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 请求获取实时的充值活动的信息
	public class ChargeObtainTwoGet : Command
	{

		public const int COMMAND_TYPE = 2830;
		public ChargeObtainTwoGet()
			: base( COMMAND_TYPE )
		{
		}
		public override object Clone()
		{
			ChargeObtainTwoGet g = new ChargeObtainTwoGet( ) ;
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
