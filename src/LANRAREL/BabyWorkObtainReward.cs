/*
 * Command 4435 carrying only the baby id, a single long that marshal writes and unmarshal reads
 * back. Clone copies it into a fresh instance.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 宝宝工作奖励领取
	public class BabyWorkObtainReward : Command
	{
		public long        babyid;	////< 宝宝id

		public const int COMMAND_TYPE = 4435;
		public BabyWorkObtainReward()
			: base( COMMAND_TYPE )
		{
			babyid = 0;
		}
		public override object Clone()
		{
			return new BabyWorkObtainReward( ) { babyid = this.babyid, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( babyid );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			babyid = os.unmarshal_long( );
			return os;
		}
	}
}
