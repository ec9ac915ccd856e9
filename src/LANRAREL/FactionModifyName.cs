/*
 * Command 1305 carries two Octets values, new_faction_name and then new_faction_simplename, with
 * nothing else. marshal writes them in that order and unmarshal reads them in that order, and
 * Clone clones each value separately.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class FactionModifyName : Command
	{
		public FactionModifyName() : base(COMMAND_TYPE)
		{
			this.new_faction_name = new Octets();
			this.new_faction_simplename = new Octets();
		}
		
		public const int COMMAND_TYPE = 1305;
		
		public Octets new_faction_name;
		public Octets new_faction_simplename;

		public override object Clone()
		{
			return new FactionModifyName
			{
				new_faction_name = (Octets)this.new_faction_name.Clone(),
				new_faction_simplename = (Octets)this.new_faction_simplename.Clone(),
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(new_faction_name);
			
			os.marshal(new_faction_simplename);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// Each read replaces the field with the Octets returned by the stream, so the empty
			// objects set in the constructor do not survive unmarshal.
			new_faction_name = os.unmarshal_Octets();
			
			new_faction_simplename = os.unmarshal_Octets();
			
			return os;
		}		
	}
}
