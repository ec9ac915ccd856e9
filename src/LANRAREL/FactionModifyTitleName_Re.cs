/*
 * Reply command 1308 carries an int retcode followed by a vector of GFactionOfficerTitle entries.
 * unmarshal reads retcode and then fills the constructor's vector in place, so the field must hold
 * a vector before unmarshal is called. Clone uses the vector's own Clone.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class FactionModifyTitleName_Re : Command
	{
		public FactionModifyTitleName_Re() : base(COMMAND_TYPE)
		{
			this.retcode = 0;
			this.faction_officer_title_vec = new RpcDataVector<GFactionOfficerTitle>();
		}
		
		public const int COMMAND_TYPE = 1308;
		
		public int retcode;
		public RpcDataVector<GFactionOfficerTitle> faction_officer_title_vec;

		public override object Clone()
		{
			return new FactionModifyTitleName_Re
			{
				retcode = retcode,
				faction_officer_title_vec = (RpcDataVector<GFactionOfficerTitle>)this.faction_officer_title_vec.Clone(),
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			
			os.marshal(faction_officer_title_vec);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			
			os.unmarshal(faction_officer_title_vec);
			
			return os;
		}		
	}
}
