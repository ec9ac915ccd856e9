 
/*
 * Pairs a role's long id with its name, written id first and name second and read back in that
 * order. Clone clones rolename.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class RoleIdAndName : MarshalData 
	{
	    public long     roleid;
	    public Octets   rolename;
		
		public RoleIdAndName() 
		{
		    roleid = 0;
		    rolename = new Octets();
		}

        public override object Clone()
        {
            return new RoleIdAndName()
            {
                roleid = roleid,
                rolename = (Octets)rolename.Clone()
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(roleid);
		    os.marshal(rolename);
		    return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
		    // The Octets returned here replaces the constructor's empty one.
		    roleid = os.unmarshal_long();
		    rolename = os.unmarshal_Octets();
		    return os;
		}
	}
}
