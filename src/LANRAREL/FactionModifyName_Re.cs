/*
 * Reply command 1306 carries an int retcode and then the same two Octets names as the request,
 * new_faction_name and new_faction_simplename. unmarshal reads retcode first and then reassigns
 * each name from unmarshal_Octets. Clone clones both Octets so the copy gets its own objects
 * through their Clone.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class FactionModifyName_Re : Command
	{
		public FactionModifyName_Re() : base(COMMAND_TYPE)
		{
			this.retcode = 0;
			this.new_faction_name = new Octets();
			this.new_faction_simplename = new Octets();
		}
		
		public const int COMMAND_TYPE = 1306;
		
		public int retcode;
		public Octets new_faction_name;
		public Octets new_faction_simplename;

		public override object Clone()
		{
			return new FactionModifyName_Re
			{
				retcode = retcode,
				new_faction_name = (Octets)this.new_faction_name.Clone(),
				new_faction_simplename = (Octets)this.new_faction_simplename.Clone(),
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			
			os.marshal(new_faction_name);
			
			os.marshal(new_faction_simplename);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			
			new_faction_name = os.unmarshal_Octets();
			
			new_faction_simplename = os.unmarshal_Octets();
			
			return os;
		}		
	}
}
