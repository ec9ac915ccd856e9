 
/*
 * Describes one unit in a PVP listing: identity (roleid, name, gender, level), standing (rank,
 * goal, quinella) and two win rates as floats. marshal emits the nine fields in declaration order
 * and unmarshal consumes them identically, so the order here is part of the message layout. Clone
 * copies values and clones name.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class PVPPKUnitBrief : MarshalData 
	{
	    public long     roleid;
	    public Octets   name;
	    public byte     gender;
	    public int      level;
	    public int      rank;
	    public int      goal;
	    public int      quinella;
	    /// <summary>
	    /// Stored and sent as given; nothing in this type computes or bounds the rate.
	    /// </summary>
	    public float    aera_victory_rate;
	    /// <summary>
	    /// Sent right after aera_victory_rate; the two floats are told apart only by their position
	    /// on the stream.
	    /// </summary>
	    public float    global_victory_rate;
		
		public PVPPKUnitBrief() 
		{
		    roleid = 0;
		    name = new Octets();
		    gender = 0;
		    level = 0;
		    rank = 0;
		    goal = 0;
		    quinella = 0;
		    aera_victory_rate = 0;
		    global_victory_rate = 0;
		}

        public override object Clone()
        {
            return new PVPPKUnitBrief()
            {
                roleid = roleid,
                name = (Octets)name.Clone(),
                gender = gender,
                level = level,
                rank = rank,
                goal = goal,
                quinella = quinella,
                aera_victory_rate = aera_victory_rate,
                global_victory_rate = global_victory_rate
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(roleid);
		    os.marshal(name);
		    os.marshal(gender);
		    os.marshal(level);
		    os.marshal(rank);
		    os.marshal(goal);
		    os.marshal(quinella);
		    os.marshal(aera_victory_rate);
		    os.marshal(global_victory_rate);
		    return os;
		}

		/// <summary>
		/// name is read second, between roleid and gender, matching marshal, and its returned
		/// Octets replaces the constructor's empty one.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
		    roleid = os.unmarshal_long();
		    name = os.unmarshal_Octets();
		    gender = os.unmarshal_byte();
		    level = os.unmarshal_int();
		    rank = os.unmarshal_int();
		    goal = os.unmarshal_int();
		    quinella = os.unmarshal_int();
		    aera_victory_rate = os.unmarshal_float();
		    global_victory_rate = os.unmarshal_float();
		    return os;
		}
	}
}
