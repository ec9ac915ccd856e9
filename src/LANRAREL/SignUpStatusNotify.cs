/*
 * Wraps a single Rpcdata.SignUpStatus object. marshal and unmarshal pass it to the stream whole,
 * so its layout is defined by that type.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class SignUpStatusNotify : Command
{
	public const int COMMAND_TYPE = 3607;
	
	public Rpcdata.SignUpStatus status;

	public SignUpStatusNotify() : base(3607)
	{
		status = new Rpcdata.SignUpStatus();
	}

	/// <summary>
	/// The status is copied through its own Clone instead of by reference.
	/// </summary>
	public override object Clone()
	{
		SignUpStatusNotify g = new SignUpStatusNotify();
		g.status = (Rpcdata.SignUpStatus)status.Clone();
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(status);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(status);
		return os;
	}
}

}
