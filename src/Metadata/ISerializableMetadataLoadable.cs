using System.IO;

namespace Metadata
{
	/// <summary>
	/// A metadata record that reads its own fields from the stream, in the order they were written.
	/// </summary>
	public interface ISerializableMetadataLoadable
	{
		void Load(BinaryReader reader);
	}
}
