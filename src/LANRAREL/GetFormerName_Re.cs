/*
 * Reply command 3006 carries an int retcode, a long roleid and a vector of DBFormerNameInfo
 * entries, in that order. unmarshal reads the two fixed-width values and then fills the
 * constructor's former_names vector in place. Clone uses the vector's own Clone for that field.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class GetFormerName_Re : Command
	{
		public GetFormerName_Re() : base(COMMAND_TYPE)
		{
			this.retcode = 0;
			this.roleid = 0;
			this.former_names = new RpcDataVector<DBFormerNameInfo>();
		}
		
		public const int COMMAND_TYPE = 3006;
		
		public int retcode;
		public long roleid;
		public RpcDataVector<DBFormerNameInfo> former_names;

		public override object Clone()
		{
			return new GetFormerName_Re
			{
				retcode = retcode,
				roleid = roleid,
				former_names = (RpcDataVector<DBFormerNameInfo>)this.former_names.Clone(),
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			
			os.marshal(former_names);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			
			os.unmarshal(former_names);
			
			return os;
		}		
	}
}
