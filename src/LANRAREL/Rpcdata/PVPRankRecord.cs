 
/*
 * Holds one row of a PVP ranking, with role id, name, gender, level and goal serialized in that
 * order. Clone duplicates name with Octets.Clone and copies the rest.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class PVPRankRecord : MarshalData 
	{
	    public long     roleid;
	    public Octets   name;
	    public byte     gender;
	    /// <summary>
	    /// A byte here, unlike the int level in PVPPKUnitBrief and PVPPKPlayerBrief, so it is read
	    /// with unmarshal_byte and holds only 0 to 255.
	    /// </summary>
	    public byte     level;
	    public int      goal;
		
		public PVPRankRecord() 
		{
		    roleid = 0;
		    name = new Octets();
		    gender = 0;
		    level = 0;
		    goal = 0;
		}

        public override object Clone()
        {
            return new PVPRankRecord()
            {
                roleid = roleid,
                name = (Octets)name.Clone(),
                gender = gender,
                level = level,
                goal = goal
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(roleid);
		    os.marshal(name);
		    os.marshal(gender);
		    os.marshal(level);
		    os.marshal(goal);
		    return os;
		}

		/// <summary>
		/// Reads match marshal field for field, with gender and level both taken as unsigned bytes.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
		    roleid = os.unmarshal_long();
		    name = os.unmarshal_Octets();
		    gender = os.unmarshal_byte();
		    level = os.unmarshal_byte();
		    goal = os.unmarshal_int();
		    return os;
		}
	}
}
