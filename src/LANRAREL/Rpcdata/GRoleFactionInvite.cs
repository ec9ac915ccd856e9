namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// The club invitation under the name the club data's invite listeners use.
	/// </summary>
	public class GRoleFactionInvite : RoleFactionInvite
	{
	}
}
