using System.IO;

namespace Metadata
{
	/// <summary>
	/// A metadata record that writes its own fields to the stream.
	/// </summary>
	public interface ISerializableMetadataSavable
	{
		void Save(BinaryWriter writer);
	}
}
