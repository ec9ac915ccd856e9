/*
 * Notification of type 2902 carrying an Octets referree_rolename and two ints, add_value and
 * total_value, serialized in that order. Clone clones the Octets and copies the ints.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class ReferrerAddValueNotify : Command
{
	public const int COMMAND_TYPE = 2902;
	public Octets	referree_rolename = new Octets();
	public int	add_value;
	public int	total_value;

	public override object Clone()
	{	
		ReferrerAddValueNotify _ReferrerAddValueNotify = new ReferrerAddValueNotify();
		_ReferrerAddValueNotify.referree_rolename = (Octets)this.referree_rolename.Clone();
		_ReferrerAddValueNotify.add_value = this.add_value;
		_ReferrerAddValueNotify.total_value = this.total_value;
		return _ReferrerAddValueNotify;
	}

	public ReferrerAddValueNotify() : base(2902)
	{
		this.add_value = 0;
		this.total_value = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.referree_rolename);
		os.marshal(this.add_value);
		os.marshal(this.total_value);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// The Octets field is replaced by the value unmarshal_Octets returns. It comes first, so
		// the two ints are read only after it has been consumed from the stream.
		this.referree_rolename = os.unmarshal_Octets();
		this.add_value = os.unmarshal_int();
		this.total_value = os.unmarshal_int();
		return os;
	}
}

}
