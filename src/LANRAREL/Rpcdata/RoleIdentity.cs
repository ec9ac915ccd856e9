 
/*
 * Identifies a role by its long id together with the int id of its server, serialized id first and
 * server_id second. Clone copies both values into a new instance.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class RoleIdentity : MarshalData 
	{
	    public long     id;
	    public int      server_id;
	    
		public RoleIdentity() 
		{
		    id = 0;
		    server_id = 0;
		}

        public override object Clone()
        {
            return new RoleIdentity()
            {
                id = id,
                server_id = server_id
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(id);
		    os.marshal(server_id);
		    return os;
		}

		/// <summary>
		/// Mirrors marshal: a long, then an int.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
		    id = os.unmarshal_long();
		    server_id = os.unmarshal_int();
		    return os;
		}
	}
}
