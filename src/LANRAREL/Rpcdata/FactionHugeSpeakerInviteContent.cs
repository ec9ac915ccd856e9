/*
 * Carries a faction id, the faction's name and a message text as one invite payload. It is
 * serialized as a long followed by two Octets.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class FactionHugeSpeakerInviteContent : MarshalData
{
	public long factionid; // 请求的帮派ID
	public LANRAREL.Common.Octets factionname; // 请求的帮派名字
	public LANRAREL.Common.Octets user_words; // 请求的帮主留言

	public FactionHugeSpeakerInviteContent()
	{
		factionid = 0L;
		factionname = new LANRAREL.Common.Octets();
		user_words = new LANRAREL.Common.Octets();
	}

	public override object Clone()
	{
		// Clone calls Clone on both Octets fields instead of reusing the same references.
		return new FactionHugeSpeakerInviteContent()
		{
			factionid = this.factionid,
			factionname = (LANRAREL.Common.Octets)this.factionname.Clone(),
			user_words = (LANRAREL.Common.Octets)this.user_words.Clone()
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.factionid);
		os.marshal(this.factionname);
		os.marshal(this.user_words);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.factionid = os.unmarshal_long();
		// The two Octets reads must stay in this order, because both fields share one type and
		// nothing else tells them apart on the stream.
		this.factionname = os.unmarshal_Octets();
		this.user_words = os.unmarshal_Octets();
		return os;
	}
}

}
