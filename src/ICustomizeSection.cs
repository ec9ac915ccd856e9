/*
 * Reads a section from an OctetsStream, given the owner's version, and writes it back.
 */
using LANRAREL.Common;

public interface ICustomizeSection
{
	void UnmarshalData(OctetsStream reader, uint ownerVersion);

	OctetsStream MarshalData(OctetsStream writer);
}
