/*
 * Three metadata records. Each one reads its int fields from a BinaryReader, and the read order
 * defines the binary layout.
 */
using System;
using UnityEngine;
using System.IO;

namespace Metadata{
	[Serializable]
	public struct ActionPos2 : ISerializableMetadataLoadable
	{
		public void Load(BinaryReader reader)
		{
			this.pos1 = reader.ReadInt32();
			this.pos2 = reader.ReadInt32();
		}

		public int pos1;

		public int pos2;
	}

	[Serializable]
	public struct ActionPos3 : ISerializableMetadataLoadable
	{
		public void Load(BinaryReader reader)
		{
			this.pos1 = reader.ReadInt32();
			this.pos2 = reader.ReadInt32();
			this.pos3 = reader.ReadInt32();
		}

		public int pos1;

		public int pos2;

		public int pos3;
	}

	[Serializable]
	public struct ActionGender : ISerializableMetadataLoadable
	{
		/// <summary>
		/// The female value is read before male, in the opposite order to the field declarations.
		/// </summary>
		public void Load(BinaryReader reader)
		{
			this.female = reader.ReadInt32();
			this.male = reader.ReadInt32();
		}

		public int male;

		public int female;
	}
}
