/*
 * Notification of type 2055 carrying a single int popularity, written by marshal and read back by
 * unmarshal. Clone copies the value into a new instance.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class PopularityNotify : Command
{
	public const int COMMAND_TYPE = 2055;
	public int	popularity;

	public override object Clone()
	{	
		PopularityNotify _PopularityNotify = new PopularityNotify();
		_PopularityNotify.popularity = this.popularity;
		return _PopularityNotify;
	}

	/// <summary>
	/// Passes the type code to Command. It must stay equal to COMMAND_TYPE.
	/// </summary>
	public PopularityNotify() : base(2055)
	{
		this.popularity = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.popularity);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.popularity = os.unmarshal_int();
		return os;
	}
}

}
