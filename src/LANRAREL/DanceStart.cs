/*
 * Command 1051 carries five ints and a vector of DanceRoleInfo entries. marshal writes the ints in
 * field order and then the vector, and unmarshal reads them back in that same order. Reordering
 * either method shifts every later value on the receiving side.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class DanceStart : Command
	{
		public DanceStart() : base(COMMAND_TYPE)
		{
			this.dancetype = 0;
			this.musicid = 0;
			this.mode = 0;
			this.scene = 0;
			this.seed = 0;
			this.players = new RpcDataVector<DanceRoleInfo>();
		}
		
		public const int COMMAND_TYPE = 1051;
		
		public int dancetype;
		public int musicid;
		public int mode;
		public int scene;
		public int seed;
		public RpcDataVector<DanceRoleInfo> players;

		/// <summary>
		/// The five ints are copied by value, and players receives whatever the vector's own Clone
		/// returns.
		/// </summary>
		public override object Clone()
		{
			return new DanceStart
			{
				dancetype = dancetype,
				musicid = musicid,
				mode = mode,
				scene = scene,
				seed = seed,
				players = (RpcDataVector<DanceRoleInfo>)this.players.Clone(),
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(dancetype);
			os.marshal(musicid);
			os.marshal(mode);
			os.marshal(scene);
			os.marshal(seed);
			
			os.marshal(players);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			dancetype = os.unmarshal_int();
			musicid = os.unmarshal_int();
			mode = os.unmarshal_int();
			scene = os.unmarshal_int();
			seed = os.unmarshal_int();
			
			// Unlike the ints, the vector is filled through the reference the constructor created
			// rather than being reassigned, so this step relies on players being set.
			os.unmarshal(players);
			
			return os;
		}		
	}
}
