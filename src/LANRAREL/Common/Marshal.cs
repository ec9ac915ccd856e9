namespace LANRAREL.Common
{
	/// <summary>
	/// A record that writes itself into an OctetsStream and reads itself back in the same order.
	/// </summary>
	public interface Marshal
	{
		OctetsStream marshal(OctetsStream os);
		OctetsStream unmarshal(OctetsStream os);
	}
}
