/*
 * Holds one item-making formula record and fills it from a binary stream in the _Load override.
 * Fields are read in alphabetical order of their names, not in declaration order. That order must
 * match the stream exactly, because one skipped or extra read misaligns every value after it.
 * Optional strings, arrays and nested objects each come after a boolean presence flag. When the
 * flag is false, the field keeps the value it already had.
 */
using UnityEngine;
using System;
namespace Metadata
{
	[Serializable]
	public class ItemMakeFormulaTemplate : Template
	{
		public int name_color;
		public string desc;
		public ItemMakeType itemMakeType;
		public Gender gender;
		public MakeItemInfo generalMaleMakeItem;
		public MakeItemInfo generalFemaleMakeItem;
		public MakeItemInfo rareMaleMakeItem;
		public MakeItemInfo rareFemaleMakeItem;
		public int rareItemMakeInitialFactor;
		public int rareItemMakeMaxFactor;
		public int rareMakeFactorItemNum;
		public MakeStuffItemInfo[] stuffItems;
		public int unlockCondItemId;
		public string unlockCondDesc;
		public bool is_hideItemLock;
		public int[] babyCharacters;
		public int makeJobLevel;
		public bool is_new;
		public bool is_hide;
		protected override void _Load (System.IO.BinaryReader reader)
		{
			// An int array is stored as a flag, an Int32 count, then that many Int32 values with
			// no flag per element. For example, true, then 3, then three values takes 1 + 4 + 12 =
			// 17 bytes. A count of 0 gives an empty array, while a false flag leaves the field
			// untouched.
			if (reader.ReadBoolean ()) {
				this.babyCharacters = new int[reader.ReadInt32 ()];
				for (int i = 0; i < this.babyCharacters.Length; i++) {
					this.babyCharacters [i] = reader.ReadInt32 ();
				}
			}
			if (reader.ReadBoolean ()) {
				this.desc = reader.ReadString ();
			}
			// Enums are stored as member names. Enum.Parse throws on a name it does not recognise,
			// and the (int) unboxing needs the enum to have an int underlying type.
			this.gender = (Gender)((int)Enum.Parse (typeof(Gender), reader.ReadString ()));
			if (reader.ReadBoolean ()) {
				// A nested object is stored as its flag, then a type name that
				// SerializeObjectFactory.Create turns into an instance, then that instance's own
				// fields read from the same reader. The cast fails if the created object is not a
				// MakeItemInfo.
				this.generalFemaleMakeItem = (MakeItemInfo)SerializeObjectFactory.Create (reader.ReadString ());
				this.generalFemaleMakeItem.Load (reader);
			}
			if (reader.ReadBoolean ()) {
				this.generalMaleMakeItem = (MakeItemInfo)SerializeObjectFactory.Create (reader.ReadString ());
				this.generalMaleMakeItem.Load (reader);
			}
			this.id = reader.ReadInt32 ();
			this.is_hide = reader.ReadBoolean ();
			this.is_hideItemLock = reader.ReadBoolean ();
			this.is_new = reader.ReadBoolean ();
			this.itemMakeType = (ItemMakeType)((int)Enum.Parse (typeof(ItemMakeType), reader.ReadString ()));
			this.makeJobLevel = reader.ReadInt32 ();
			if (reader.ReadBoolean ()) {
				this.name = reader.ReadString ();
			}
			this.name_color = reader.ReadInt32 ();
			if (reader.ReadBoolean ()) {
				this.rareFemaleMakeItem = (MakeItemInfo)SerializeObjectFactory.Create (reader.ReadString ());
				this.rareFemaleMakeItem.Load (reader);
			}
			this.rareItemMakeInitialFactor = reader.ReadInt32 ();
			this.rareItemMakeMaxFactor = reader.ReadInt32 ();
			this.rareMakeFactorItemNum = reader.ReadInt32 ();
			if (reader.ReadBoolean ()) {
				this.rareMaleMakeItem = (MakeItemInfo)SerializeObjectFactory.Create (reader.ReadString ());
				this.rareMaleMakeItem.Load (reader);
			}
			if (reader.ReadBoolean ()) {
				this.stuffItems = new MakeStuffItemInfo[reader.ReadInt32 ()];
				for (int j = 0; j < this.stuffItems.Length; j++) {
					// Each element has its own flag. With a count of 2 and a false flag on the
					// second entry, stuffItems[1] stays null.
					if (reader.ReadBoolean ()) {
						this.stuffItems [j] = (MakeStuffItemInfo)SerializeObjectFactory.Create (reader.ReadString ());
						this.stuffItems [j].Load (reader);
					}
				}
			}
			if (reader.ReadBoolean ()) {
				this.unlockCondDesc = reader.ReadString ();
			}
			this.unlockCondItemId = reader.ReadInt32 ();
		}
	}
}
