 
/*
 * Keeps a role's overall PVP progress as six ints: level, experience, wins, losses, goal and star.
 * marshal writes them in that order, unmarshal reads them back in the same order, and Clone copies
 * them into a fresh instance that shares no state with the original.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class PVPRole : MarshalData 
	{
	    public int      pvp_level;
	    public int      pvp_exp;
	    public int      victory_num;
	    public int      loss_num;
	    public int      goal;
	    public int      star;
		
		public PVPRole() 
		{
		    pvp_level = 0;
		    pvp_exp = 0;
		    victory_num = 0;
		    loss_num = 0;
		    goal = 0;
		    star = 0;
		}

        public override object Clone()
        {
            return new PVPRole()
            {
                pvp_level = pvp_level,
                pvp_exp = pvp_exp,
                victory_num = victory_num,
                loss_num = loss_num,
                goal = goal,
                star = star
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(pvp_level);
		    os.marshal(pvp_exp);
		    os.marshal(victory_num);
		    os.marshal(loss_num);
		    os.marshal(goal);
		    os.marshal(star);
		    return os;
		}

		/// <summary>
		/// Six consecutive int reads, one per field, in the order marshal wrote them.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
		    pvp_level = os.unmarshal_int();
		    pvp_exp = os.unmarshal_int();
		    victory_num = os.unmarshal_int();
		    loss_num = os.unmarshal_int();
		    goal = os.unmarshal_int();
		    star = os.unmarshal_int();
		    return os;
		}
	}
}
