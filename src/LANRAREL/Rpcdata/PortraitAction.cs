 
/*
 * Holds a portrait action id with its expire_time and a reserved long, serialized in that order.
 * Clone copies the three values.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class PortraitAction : MarshalData 
	{
	    public int      id;
	    public int      expire_time;
	    public long     reserved1;
		
		public PortraitAction() 
		{
		    id = 0;
		    // The (int) casts here and in unmarshal leave the value unchanged, since the field is
		    // already an int.
		    expire_time = (int)0;
		    reserved1 = 0;
		}

        public override object Clone()
        {
            return new PortraitAction()
            {
                id = id,
                expire_time = expire_time,
                reserved1 = reserved1
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(id);
		    os.marshal(expire_time);
		    os.marshal(reserved1);
		    return os;
		}

		/// <summary>
		/// Reads int, int, long, the same layout marshal writes.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
		    id = os.unmarshal_int();
		    expire_time = (int)os.unmarshal_int();
		    reserved1 = os.unmarshal_long();
		    return os;
		}
	}
}
