/*
 * Notification of type 2400 whose single field is a vector of GPair entries for star ranking and
 * time. unmarshal fills the vector the constructor allocated, and Clone gives the copy its own
 * cloned vector.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 角色集星数量通知
	public class CollectStarNotify : Command
	{
		public RpcDataVector<GPair>  star_stat;	////<  集星榜名次及时间, >

		public const int COMMAND_TYPE = 2400;
		public CollectStarNotify()
			: base( COMMAND_TYPE )
		{
			star_stat = new RpcDataVector<GPair >();
		}
		public override object Clone()
		{
			return new CollectStarNotify( ) { star_stat = (RpcDataVector<GPair> )this.star_stat.Clone(), };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(star_stat);
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(star_stat);
			return os;
		}
	}
}
