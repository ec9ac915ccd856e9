/*
 * Loads the records for the synthesis tables: one- and two-level category lists, a set of text
 * parameters, formula records with input and output item lists, and condition records that list
 * required items. Every class reads itself from a BinaryReader in _Load, with fields in
 * alphabetical order of their names. Optional strings and nested objects have a boolean presence
 * flag in front of them. A nested object is created by name through SerializeObjectFactory and
 * then loads its own fields from the same reader, so a parent and its children form one continuous
 * run of the stream.
 */
using UnityEngine;
using System;
namespace Metadata
{
	[Serializable]
	internal class ItemSyntheticCate : SerializableMetadata
	{
		public string cate_name;
		public string cate_desc;
		protected override void _Load (System.IO.BinaryReader reader)
		{
			// cate_desc is read before cate_name only because it sorts first. If these two reads
			// were swapped, each string would land in the other field without any error.
			if (reader.ReadBoolean ()) {
				this.cate_desc = reader.ReadString ();
			}
			if (reader.ReadBoolean ()) {
				this.cate_name = reader.ReadString ();
			}
		}
	}
	
	[Serializable]
	internal class ItemSyntheticCateLevel1 : Config
	{
		public ItemSyntheticCate[] cates;
		protected override void _Load (System.IO.BinaryReader reader)
		{
			// A false flag leaves cates null. A true flag with a count of zero gives an empty
			// array instead.
			if (reader.ReadBoolean ()) {
				this.cates = new ItemSyntheticCate[reader.ReadInt32 ()];
				for (int i = 0; i < this.cates.Length; i++) {
					if (reader.ReadBoolean ()) {
						this.cates [i] = (ItemSyntheticCate)SerializeObjectFactory.Create (reader.ReadString ());
						this.cates [i].Load (reader);
					}
				}
			}
			if (reader.ReadBoolean ()) {
				this.name = reader.ReadString ();
			}
		}
	}
	
	[Serializable]
	internal class ItemSyntheticCateLevel2 : Config
	{
		public ItemSyntheticCate[][] cates;
		protected override void _Load (System.IO.BinaryReader reader)
		{
			// The jagged array is stored as an outer flag and count, then for each row its own
			// flag and count, then for each element a flag, a type name and the body. For example,
			// an outer count of 2, with row 0 of count 1 and row 1 flagged false, gives cates[0]
			// with length 1 and cates[1] null.
			if (reader.ReadBoolean ()) {
				this.cates = new ItemSyntheticCate[reader.ReadInt32 ()][];
				for (int i = 0; i < this.cates.Length; i++) {
					if (reader.ReadBoolean ()) {
						this.cates [i] = new ItemSyntheticCate[reader.ReadInt32 ()];
						for (int j = 0; j < this.cates[i].Length; j++) {
							if (reader.ReadBoolean ()) {
								this.cates [i] [j] = (ItemSyntheticCate)SerializeObjectFactory.Create (reader.ReadString ());
								this.cates [i] [j].Load (reader);
							}
						}
					}
				}
			}
			if (reader.ReadBoolean ()) {
				this.name = reader.ReadString ();
			}
		}
	}
	
	[Serializable]
	internal class ItemSyntheticParamConfig : Config
	{
		public string combine_success_hint;
		public string stuff_item_desc;
		public string stuff_item_stat1;
		public string stuff_item_stat2;
		/// <summary>
		/// The inherited name sits between combine_success_hint and the stuff_item_ strings because
		/// of alphabetical order. Every value here is an optional string.
		/// </summary>
		protected override void _Load (System.IO.BinaryReader reader)
		{
			if (reader.ReadBoolean ()) {
				this.combine_success_hint = reader.ReadString ();
			}
			if (reader.ReadBoolean ()) {
				this.name = reader.ReadString ();
			}
			if (reader.ReadBoolean ()) {
				this.stuff_item_desc = reader.ReadString ();
			}
			if (reader.ReadBoolean ()) {
				this.stuff_item_stat1 = reader.ReadString ();
			}
			if (reader.ReadBoolean ()) {
				this.stuff_item_stat2 = reader.ReadString ();
			}
		}
	}
	
	[Serializable]
	internal class SyntheticItemInfo : SerializableMetadata
	{
		public int itemID;
		public Gender gender;
		public string effect_path;
		protected override void _Load (System.IO.BinaryReader reader)
		{
			if (reader.ReadBoolean ()) {
				this.effect_path = reader.ReadString ();
			}
			// gender has no presence flag, so a name must always be present at this point. An
			// unrecognised name makes Enum.Parse throw and ends the whole load.
			this.gender = (Gender)((int)Enum.Parse (typeof(Gender), reader.ReadString ()));
			this.itemID = reader.ReadInt32 ();
		}
	}
	
	[Serializable]
	internal class StuffItemInfo : SerializableMetadata
	{
		public int itemID;
		public int itemNum;
		public bool is_cost;
		public bool is_needBinded;
		protected override void _Load (System.IO.BinaryReader reader)
		{
			// This _Load has no optional parts. It consumes exactly 1 + 1 + 4 + 4 = 10 bytes.
			this.is_cost = reader.ReadBoolean ();
			this.is_needBinded = reader.ReadBoolean ();
			this.itemID = reader.ReadInt32 ();
			this.itemNum = reader.ReadInt32 ();
		}
	}
	
	[Serializable]
	internal class ItemSyntheticFormulaTemplate : Template
	{
		public int name_color;
		public string desc;
		public int level1;
		public int level2;
		public Gender gender;
		public SyntheticItemInfo[] syntheticItems;
		public StuffItemInfo[] stuffItems;
		public int[] syntheticCondIds;
		public string syntheticCondDesc;
		public MoneyType money_type;
		public int price;
		public bool is_new;
		public bool is_hide;
		protected override void _Load (System.IO.BinaryReader reader)
		{
			if (reader.ReadBoolean ()) {
				this.desc = reader.ReadString ();
			}
			// Because the reads follow alphabetical order, the inherited id comes after desc and
			// gender rather than first.
			this.gender = (Gender)((int)Enum.Parse (typeof(Gender), reader.ReadString ()));
			this.id = reader.ReadInt32 ();
			this.is_hide = reader.ReadBoolean ();
			this.is_new = reader.ReadBoolean ();
			this.level1 = reader.ReadInt32 ();
			this.level2 = reader.ReadInt32 ();
			// money_type is stored as a MoneyType member name and parsed the same way as gender.
			this.money_type = (MoneyType)((int)Enum.Parse (typeof(MoneyType), reader.ReadString ()));
			if (reader.ReadBoolean ()) {
				this.name = reader.ReadString ();
			}
			this.name_color = reader.ReadInt32 ();
			this.price = reader.ReadInt32 ();
			if (reader.ReadBoolean ()) {
				this.stuffItems = new StuffItemInfo[reader.ReadInt32 ()];
				for (int i = 0; i < this.stuffItems.Length; i++) {
					if (reader.ReadBoolean ()) {
						// StuffItemInfo entries go through the factory like other nested objects,
						// so each one carries a flag and a type name in front of its fixed 10-byte
						// body.
						this.stuffItems [i] = (StuffItemInfo)SerializeObjectFactory.Create (reader.ReadString ());
						this.stuffItems [i].Load (reader);
					}
				}
			}
			if (reader.ReadBoolean ()) {
				this.syntheticCondDesc = reader.ReadString ();
			}
			if (reader.ReadBoolean ()) {
				// syntheticCondIds uses the int-array layout: a count, then raw values, with no
				// flag per element.
				this.syntheticCondIds = new int[reader.ReadInt32 ()];
				for (int j = 0; j < this.syntheticCondIds.Length; j++) {
					this.syntheticCondIds [j] = reader.ReadInt32 ();
				}
			}
			if (reader.ReadBoolean ()) {
				this.syntheticItems = new SyntheticItemInfo[reader.ReadInt32 ()];
				for (int k = 0; k < this.syntheticItems.Length; k++) {
					if (reader.ReadBoolean ()) {
						// syntheticItems is read last because it sorts last. Each entry with a
						// false flag stays null in the array.
						this.syntheticItems [k] = (SyntheticItemInfo)SerializeObjectFactory.Create (reader.ReadString ());
						this.syntheticItems [k].Load (reader);
					}
				}
			}
		}
	}
	
	[Serializable]
	internal class ConditionItemInfo : SerializableMetadata
	{
		public int itemID;
		public int itemNum;
		public bool is_needForever;
		public bool is_needBinded;
		protected override void _Load (System.IO.BinaryReader reader)
		{
			// Here is_needBinded comes before is_needForever. The boolean pair differs from
			// StuffItemInfo's is_cost/is_needBinded, even though both records end with itemID and
			// then itemNum.
			this.is_needBinded = reader.ReadBoolean ();
			this.is_needForever = reader.ReadBoolean ();
			this.itemID = reader.ReadInt32 ();
			this.itemNum = reader.ReadInt32 ();
		}
	}
	
	[Serializable]
	internal class ItemSyntheticConditionTemplate : Template
	{
		public string desc;
		public string[] titles;
		public ConditionItemInfo[] items;
		protected override void _Load (System.IO.BinaryReader reader)
		{
			if (reader.ReadBoolean ()) {
				this.desc = reader.ReadString ();
			}
			// In this record id sorts between desc and items, so it is read second.
			this.id = reader.ReadInt32 ();
			if (reader.ReadBoolean ()) {
				this.items = new ConditionItemInfo[reader.ReadInt32 ()];
				for (int i = 0; i < this.items.Length; i++) {
					if (reader.ReadBoolean ()) {
						this.items [i] = (ConditionItemInfo)SerializeObjectFactory.Create (reader.ReadString ());
						this.items [i].Load (reader);
					}
				}
			}
			if (reader.ReadBoolean ()) {
				this.name = reader.ReadString ();
			}
			if (reader.ReadBoolean ()) {
				// Each title has its own presence flag, so the titles array can hold null entries
				// between filled ones.
				this.titles = new string[reader.ReadInt32 ()];
				for (int j = 0; j < this.titles.Length; j++) {
					if (reader.ReadBoolean ()) {
						this.titles [j] = reader.ReadString ();
					}
				}
			}
		}
	}
}
