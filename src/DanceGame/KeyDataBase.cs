/*
 * Process-wide store of six key tables, filled by Load from one binary stream: two random tables
 * indexed by entry position, and two action and two dual tables whose actions are found by id.
 * GetKey and GetAction dispatch on the table type, logging unknown types and returning null for
 * them. GetRandomKeyIndex serves only the two random tables.
 */
using System.IO;
using App.Layout;

namespace DanceGame
{
	internal class KeyDataBase
	{
		private const string DataPath = "metadata/sequence.data";

		public static readonly KeyDataBase Instance = new KeyDataBase();

		private KeyTable randomTable = new KeyTable();

		private KeyTable randomAltTable = new KeyTable();

		private ActionKeyTable actionTable = new ActionKeyTable();

		private ActionKeyTable actionAltTable = new ActionKeyTable();

		private DualKeyTable dualTable = new DualKeyTable();

		private DualKeyTable dualAltTable = new DualKeyTable();

		private KeyDataBase()
		{
		}

		/// <summary>
		/// indexOrId is an entry position for the random tables and an action id for the others;
		/// first matters only for the dual tables.
		/// </summary>
		private KeyAction GetAction(KeyTableType type, int indexOrId, bool first)
		{
			KeyAction action = null;
			switch (type)
			{
			case KeyTableType.Random:
				action = this.randomTable.GetAction(indexOrId);
				break;
			case KeyTableType.RandomAlt:
				action = this.randomAltTable.GetAction(indexOrId);
				break;
			case KeyTableType.Action:
				action = this.actionTable.GetAction(indexOrId);
				break;
			case KeyTableType.ActionAlt:
				action = this.actionAltTable.GetAction(indexOrId);
				break;
			case KeyTableType.Dual:
				action = this.dualTable.GetAction(indexOrId, first);
				break;
			case KeyTableType.DualAlt:
				action = this.dualAltTable.GetAction(indexOrId, first);
				break;
			default:
				DebugLog.LogError("KeyDataBase::GetAction, table actionIndexOrID error!", new object[0]);
				break;
			}
			return action;
		}

		public KeySequence GetKey(KeyTableType type, int index)
		{
			KeySequence sequence = null;
			switch (type)
			{
			case KeyTableType.Random:
				sequence = this.randomTable.GetSequence(index);
				break;
			case KeyTableType.RandomAlt:
				sequence = this.randomAltTable.GetSequence(index);
				break;
			case KeyTableType.Action:
				sequence = this.actionTable.GetSequence(index);
				break;
			case KeyTableType.ActionAlt:
				sequence = this.actionAltTable.GetSequence(index);
				break;
			case KeyTableType.Dual:
				sequence = this.dualTable.GetSequence(index);
				break;
			case KeyTableType.DualAlt:
				sequence = this.dualAltTable.GetSequence(index);
				break;
			default:
				DebugLog.LogError("KeyDataBase::GetKey, table index ={0} error!", new object[]
				{
					index
				});
				break;
			}
			return sequence;
		}

		/// <summary>
		/// Returns -1 for types other than Random and RandomAlt, and whenever the chosen table
		/// yields -1 for that length.
		/// </summary>
		public int GetRandomKeyIndex(SeededRandom random, KeyTableType type, int length)
		{
			int result = -1;
			bool isRandom = type == KeyTableType.Random;
			if (isRandom)
			{
				result = this.randomTable.GetRandomIndex(random, length);
			}
			else
			{
				bool isRandomAlt = type == KeyTableType.RandomAlt;
				if (isRandomAlt)
				{
					result = this.randomAltTable.GetRandomIndex(random, length);
				}
			}
			return result;
		}

		public void Load(BinaryReader reader)
		{
			uint magic = reader.ReadUInt32();
			// A wrong header value, or a version other than 2, returns without reading further and
			// leaves every table empty.
			bool badMagic = 1936810851u != magic;
			if (!badMagic)
			{
				uint version = reader.ReadUInt32();
				bool badVersion = 2u != version;
				if (!badVersion)
				{
					// One 32-bit field is read and discarded.
					reader.ReadUInt32();
					// The tables are stored back to back, so this read order must match the
					// stream.
					this.randomTable.Read(reader);
					this.randomAltTable.Read(reader);
					this.actionTable.Read(reader);
					this.actionAltTable.Read(reader);
					this.dualTable.Read(reader);
					this.dualAltTable.Read(reader);
				}
			}
		}
	}
}
