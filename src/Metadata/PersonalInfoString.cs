/*
 * Collects the numbers, format strings and texts for the personal info and love features, the
 * option lists for age, blood type and constellation, and an embedded LoveEventConfig. All of it
 * comes from one binary stream in case-insensitive alphabetical order of field name. Integers and
 * floats are read bare, while strings, arrays and the embedded config each sit behind a Boolean
 * presence flag.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	public class PersonalInfoString : Config
	{
		public int numForceBreakCost;
		public int actionID_Belover;
		public int modifyNameCardItemId;
		public float cdSendKiss;
		public float maxTimeOut;
		public string formatSendKissCooldown;
		public string formatReceiveKiss;
		public string formatSendKiss;
		public string formatTestFate;
		public string textGettingLoverName;
		public string textRefuseAll;
		public string textScrewYOU;
		public string textRequest_BeLove;
		public string textRequest_BreakLove;
		public string textAccept_BeLove;
		public string textAccept_BreakLove;
		public string textRefuse_BeLove;
		public string textRefuse_BreakLove;
		public string textNotify_BreakLove;
		public string textNotify_ForceBreakLove;
		public string textAddLoveValue;
		public string textCancelChange;
		public string textDefaultSignature;
		public string textNoLover;
		public string textSecret;
		public string textLoading;
		public string textAlone;
		public string textCity;
		public string textModifyNameHint;
		public string textNoLoverHint;
		public string[] itemsConstellation;
		public string[] itemsAge;
		public string[] itemsBloodType;
		public LoveEventConfig loveEventConfig;
		public PersonalInfoString()
		{}

		protected override void _Load(BinaryReader reader)
		{
			actionID_Belover = reader.ReadInt32();
			// The float fields use ReadSingle, four bytes each; reading them with any other width
			// would shift every later field.
			cdSendKiss = reader.ReadSingle();
			if (reader.ReadBoolean()) { formatReceiveKiss = reader.ReadString(); }
			if (reader.ReadBoolean()) { formatSendKiss = reader.ReadString(); }
			if (reader.ReadBoolean()) { formatSendKissCooldown = reader.ReadString(); }
			if (reader.ReadBoolean()) { formatTestFate = reader.ReadString(); }
			// Each option list has its own flag and count, and every element its own flag, so a
			// list may be null and may hold null entries.
			if (reader.ReadBoolean())
			{
				itemsAge = new string[reader.ReadInt32()];
				for (int i_itemsAge = 0; i_itemsAge < itemsAge.Length; i_itemsAge++)
				{
					if (reader.ReadBoolean()) { itemsAge[i_itemsAge] = reader.ReadString(); }
				}
			}
			if (reader.ReadBoolean())
			{
				itemsBloodType = new string[reader.ReadInt32()];
				for (int i_itemsBloodType = 0; i_itemsBloodType < itemsBloodType.Length; i_itemsBloodType++)
				{
					if (reader.ReadBoolean()) { itemsBloodType[i_itemsBloodType] = reader.ReadString(); }
				}
			}
			if (reader.ReadBoolean())
			{
				itemsConstellation = new string[reader.ReadInt32()];
				for (int i_itemsConstellation = 0; i_itemsConstellation < itemsConstellation.Length; i_itemsConstellation++)
				{
					if (reader.ReadBoolean()) { itemsConstellation[i_itemsConstellation] = reader.ReadString(); }
				}
			}
			// The embedded config is created from a type name in the stream, and its Load consumes
			// its own entries from this same reader before maxTimeOut is read. Its bytes therefore
			// sit inside this object's part of the stream.
			if (reader.ReadBoolean())
			{
				loveEventConfig = (LoveEventConfig)SerializeObjectFactory.Create(reader.ReadString());
				loveEventConfig.Load(reader);
			}
			maxTimeOut = reader.ReadSingle();
			modifyNameCardItemId = reader.ReadInt32();
			// name falls between modifyNameCardItemId and numForceBreakCost in this ordering.
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
			numForceBreakCost = reader.ReadInt32();
			// The text fields follow the same ordering, so textAccept_BeLove comes first and
			// textSecret last, and a new text field has to be read where the stream places it.
			if (reader.ReadBoolean()) { textAccept_BeLove = reader.ReadString(); }
			if (reader.ReadBoolean()) { textAccept_BreakLove = reader.ReadString(); }
			if (reader.ReadBoolean()) { textAddLoveValue = reader.ReadString(); }
			if (reader.ReadBoolean()) { textAlone = reader.ReadString(); }
			if (reader.ReadBoolean()) { textCancelChange = reader.ReadString(); }
			if (reader.ReadBoolean()) { textCity = reader.ReadString(); }
			if (reader.ReadBoolean()) { textDefaultSignature = reader.ReadString(); }
			if (reader.ReadBoolean()) { textGettingLoverName = reader.ReadString(); }
			if (reader.ReadBoolean()) { textLoading = reader.ReadString(); }
			if (reader.ReadBoolean()) { textModifyNameHint = reader.ReadString(); }
			if (reader.ReadBoolean()) { textNoLover = reader.ReadString(); }
			if (reader.ReadBoolean()) { textNoLoverHint = reader.ReadString(); }
			if (reader.ReadBoolean()) { textNotify_BreakLove = reader.ReadString(); }
			if (reader.ReadBoolean()) { textNotify_ForceBreakLove = reader.ReadString(); }
			if (reader.ReadBoolean()) { textRefuse_BeLove = reader.ReadString(); }
			if (reader.ReadBoolean()) { textRefuse_BreakLove = reader.ReadString(); }
			if (reader.ReadBoolean()) { textRefuseAll = reader.ReadString(); }
			if (reader.ReadBoolean()) { textRequest_BeLove = reader.ReadString(); }
			if (reader.ReadBoolean()) { textRequest_BreakLove = reader.ReadString(); }
			if (reader.ReadBoolean()) { textScrewYOU = reader.ReadString(); }
			if (reader.ReadBoolean()) { textSecret = reader.ReadString(); }
		}
	}
}
