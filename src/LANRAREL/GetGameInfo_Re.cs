/*
 * Reply command 1056 carries the same ints and players vector as command 1051, plus a byte stage
 * and an int elapsesec inserted right after dancetype and a LongVector of lookers at the end. Both
 * vectors are filled in place by unmarshal and cloned separately.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class GetGameInfo_Re : Command
	{
		public GetGameInfo_Re() : base(COMMAND_TYPE)
		{
			this.dancetype = 0;
			this.stage = 0;
			this.elapsesec = 0;
			this.musicid = 0;
			this.mode = 0;
			this.scene = 0;
			this.seed = 0;
			this.players = new RpcDataVector<DanceRoleInfo>();
			this.lookers = new LongVector();
		}
		
		public const int COMMAND_TYPE = 1056;
		
		public int dancetype;
		public byte stage;
		public int elapsesec;
		public int musicid;
		public int mode;
		public int scene;
		public int seed;
		public RpcDataVector<DanceRoleInfo> players;
		public LongVector lookers;

		public override object Clone()
		{
			return new GetGameInfo_Re
			{
				dancetype = dancetype,
				stage = stage,
				elapsesec = elapsesec,
				musicid = musicid,
				mode = mode,
				scene = scene,
				seed = seed,
				players = (RpcDataVector<DanceRoleInfo>)this.players.Clone(),
				lookers = (LongVector)this.lookers.Clone(),
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(dancetype);
			os.marshal(stage);
			os.marshal(elapsesec);
			os.marshal(musicid);
			os.marshal(mode);
			os.marshal(scene);
			os.marshal(seed);
			
			os.marshal(players);
			
			os.marshal(lookers);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			dancetype = os.unmarshal_int();
			// stage is a single byte wedged between ints, so reading it with unmarshal_int would
			// misalign every following field. marshal's byte overload and unmarshal_byte must stay
			// paired.
			stage = os.unmarshal_byte();
			elapsesec = os.unmarshal_int();
			musicid = os.unmarshal_int();
			mode = os.unmarshal_int();
			scene = os.unmarshal_int();
			seed = os.unmarshal_int();
			
			os.unmarshal(players);
			
			os.unmarshal(lookers);
			
			return os;
		}		
	}
}
