/*
 * Command 1307 carries a single vector of GFactionOfficerTitle entries. marshal hands the whole
 * vector to the stream, and unmarshal fills the vector the constructor created instead of
 * replacing it. Clone relies on the vector's own Clone to produce the copy.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class FactionModifyTitleName : Command
	{
		public FactionModifyTitleName() : base(COMMAND_TYPE)
		{
			this.faction_officer_title_vec = new RpcDataVector<GFactionOfficerTitle>();
		}
		
		public const int COMMAND_TYPE = 1307;
		
		public RpcDataVector<GFactionOfficerTitle> faction_officer_title_vec;

		public override object Clone()
		{
			return new FactionModifyTitleName
			{
				faction_officer_title_vec = (RpcDataVector<GFactionOfficerTitle>)this.faction_officer_title_vec.Clone(),
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(faction_officer_title_vec);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(faction_officer_title_vec);
			
			return os;
		}		
	}
}
