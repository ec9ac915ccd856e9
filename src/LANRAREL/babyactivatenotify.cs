/*
 * Command 4440 carrying a 64-bit roleid and a nested BabyRoomInfo record; roleid goes first on the
 * wire, then the record is encoded through its own stream handling.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyActivateNotify : Command
	{	
		public const int COMMAND_TYPE = 4440;
		public long roleid;
		public LANRAREL.Rpcdata.BabyRoomInfo baby;
		
		public BabyActivateNotify() : base(4440)
		{
			roleid = 0;
			baby = new LANRAREL.Rpcdata.BabyRoomInfo();
		}
		
		public override object Clone()
		{
			return new BabyActivateNotify(){roleid = roleid, baby = (LANRAREL.Rpcdata.BabyRoomInfo)baby.Clone()};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(baby);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			// Fills the BabyRoomInfo allocated in the constructor in place, so baby must not be
			// null before this call.
			os.unmarshal(baby);
			return os;
		}
	}
}
