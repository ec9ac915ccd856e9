/*
 * Command sending one interface id as an int. marshal and unmarshal each touch only that field,
 * and Clone copies it into a new instance.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class OpenInterface : Command
	{
		public const int COMMAND_TYPE = 1412;

		//界面ID
		public int interfaceid;

		public OpenInterface()
			: base(1412)
		{
			interfaceid = 0;
		}

		public override object Clone()
		{
			return new OpenInterface
				{
					interfaceid = interfaceid,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(interfaceid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			interfaceid = os.unmarshal_int();
			return os;
		}
	}
}
