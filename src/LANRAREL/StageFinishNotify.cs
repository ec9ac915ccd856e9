/*
 * Carries a role id, a nested Rpcdata.Stage record and six ints covering stars, elite stars, an
 * item id and count, money and experience. marshal and unmarshal walk these fields in the same
 * order. The Stage is written and read through its own routine, between the role id and the ints.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageFinishNotify : Command
{
	public const int COMMAND_TYPE = 3511;
	
	public long roleid;
	public Rpcdata.Stage stage;
	public int stars;
	public int elite_stars;
	public int itemid;
	public int itemnum;
	public int money;
	public int exp;

	public StageFinishNotify() : base(3511)
	{
		roleid = 0;
		stage = new Rpcdata.Stage();
		stars = 0;
		elite_stars = 0;
		itemid = 0;
		itemnum = 0;
		money = 0;
		exp = 0;
	}

	/// <summary>
	/// The nested stage is copied through its own Clone; the rest are value types and are copied
	/// directly.
	/// </summary>
	public override object Clone()
	{
		StageFinishNotify g = new StageFinishNotify();
		g.roleid = roleid;
		g.stage = (Rpcdata.Stage)stage.Clone();
		g.stars = stars;
		g.elite_stars = elite_stars;
		g.itemid = itemid;
		g.itemnum = itemnum;
		g.money = money;
		g.exp = exp;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(roleid);
		os.marshal(stage);
		os.marshal(stars);
		os.marshal(elite_stars);
		os.marshal(itemid);
		os.marshal(itemnum);
		os.marshal(money);
		os.marshal(exp);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		roleid = os.unmarshal_long();
		os.unmarshal(stage);
		stars = os.unmarshal_int();
		elite_stars = os.unmarshal_int();
		itemid = os.unmarshal_int();
		itemnum = os.unmarshal_int();
		money = os.unmarshal_int();
		exp = os.unmarshal_int();
		return os;
	}
}

}
