/*
 * One action record, read from the stream as a length-prefixed name, a 32-bit id and a 32-bit
 * float time, in that order; the private setters leave Read as the only writer.
 */
using System.IO;

namespace DanceGame
{
	internal class KeyAction
	{
		private string name;

		private float time;

		private int id;

		public KeyAction()
		{
		}

		public void Read(BinaryReader reader)
		{
			this.Name = MusicHelpers.ReadLengthPrefixedString(reader);
			this.Id = reader.ReadInt32();
			this.Time = reader.ReadSingle();
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			private set
			{
				this.name = value;
			}
		}

		public float Time
		{
			get
			{
				return this.time;
			}
			private set
			{
				this.time = value;
			}
		}

		public int Id
		{
			get
			{
				return this.id;
			}
			private set
			{
				this.id = value;
			}
		}
	}
}
