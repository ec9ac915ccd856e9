/*
 * Reply of type 4436 with a return code and a vector of GPair rewards. The constructor allocates
 * the vector because unmarshal fills that existing object in place rather than assigning a new
 * one.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	public class BabyWorkObtainReward_Re : Command
	{
		public int         retcode;	////< 返回码， ERR_SUCCESS 表示成功
		public RpcDataVector<GPair>  baby_rewards;	////< 实际的奖励

		public const int COMMAND_TYPE = 4436;
		public BabyWorkObtainReward_Re()
			: base( COMMAND_TYPE )
		{
			retcode = 0;
			baby_rewards = new RpcDataVector<GPair >();
		}
		public override object Clone()
		{
			// The reward vector is cloned, so the copy does not hold the same vector reference as
			// this reply.
			return new BabyWorkObtainReward_Re( ) { retcode = this.retcode, baby_rewards = (RpcDataVector<GPair> )this.baby_rewards.Clone(), };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( retcode );
			os.marshal(baby_rewards);
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			retcode = os.unmarshal_int( );
			os.unmarshal(baby_rewards);
			return os;
		}
	}
}
