 
/*
 * Holds one faction application as a long id, a name and two ints, and moves it to and from an
 * OctetsStream. Clone copies the scalars and calls Clone on the name, while unmarshal replaces
 * each field in the order marshal writes them.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Pending guild application; the name is length-prefixed.
	/// </summary>
	public class RoleFactionApply : MarshalData 
	{
	    public long     factionid;
	    public Octets   factionname;
	    public int      time;
	    public int      faction_population;
		
		public RoleFactionApply() 
		{
		    factionid = 0;
		    // Starts as an empty Octets rather than null, so Clone and marshal can use it on a
		    // freshly built instance.
		    factionname = new Octets();
		    time = 0;
		    faction_population = 0;
		}

        public override object Clone()
        {
            return new RoleFactionApply()
            {
                factionid = factionid,
                factionname = (Octets)factionname.Clone(),
                time = time,
                faction_population = faction_population
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    // Order long, name, int, int must match unmarshal.
		    os.marshal(factionid);
		    os.marshal(factionname);
		    os.marshal(time);
		    os.marshal(faction_population);
		    return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
		    // Mirrors marshal.
		    factionid = os.unmarshal_long();
		    // Assigns a newly read Octets, and the two ints after it are located only once the
		    // name's length is consumed.
		    factionname = os.unmarshal_Octets();
		    time = os.unmarshal_int();
		    faction_population = os.unmarshal_int();
		    return os;
		}
	}
}
