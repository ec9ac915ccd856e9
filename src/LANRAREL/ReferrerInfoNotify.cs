/*
 * Notification of type 2901 whose payload is one ReferrerInfo. marshal passes it to the stream,
 * and unmarshal fills it in place.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class ReferrerInfoNotify : Command
{
	public const int COMMAND_TYPE = 2901;
	public ReferrerInfo	info = new ReferrerInfo();

	public override object Clone()
	{	
		ReferrerInfoNotify _ReferrerInfoNotify = new ReferrerInfoNotify();
		// Clones info instead of sharing it with the new message.
		_ReferrerInfoNotify.info = (ReferrerInfo)this.info.Clone();
		return _ReferrerInfoNotify;
	}

	public ReferrerInfoNotify() : base(2901)
	{
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.info);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		os.unmarshal(this.info);
		return os;
	}
}

}
