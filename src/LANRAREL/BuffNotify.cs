/*
 * Notification of type 2600 whose whole payload is a vector of Buff entries. unmarshal fills it in
 * place inside the vector the constructor allocates, and Clone gives the copy its own cloned
 * vector.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	public class BuffNotify : Command
	{
		public RpcDataVector<Buff>  buffs;

		public const int COMMAND_TYPE = 2600;
		public BuffNotify()
			: base( COMMAND_TYPE )
		{
			buffs = new RpcDataVector<Buff >();
		}
		public override object Clone()
		{
			return new BuffNotify( ) { buffs = (RpcDataVector<Buff> )this.buffs.Clone(), };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(buffs);
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(buffs);
			return os;
		}
	}
}
