/*
 * Describes the main menu's entries, online and offline, loaded from a binary stream. MainMenu
 * reads two optional ItemDesc arrays and then its name. Each present element is created by type
 * name through SerializeObjectFactory and then reads its own name, sprite and ItemType.
 */
using System;
using System.IO;
using UnityEngine;
using Metadata;

namespace Metadata
{
	[Serializable]
	public class MainMenu : Config {
		/// <summary>
		/// Members take implicit values 0 to 23, as their comments show. ItemDesc stores them by
		/// name, so renaming a member breaks stored data, while inserting one only shifts the
		/// numbers.
		/// </summary>
		public enum ItemType {
			ItemBag,		// 0
			Shop,			// 1
			Rank,			// 2
			Social,			// 3
			LineFriend,		// 4
			Task,			// 5
			Activity,		// 6
			PersonalInfo,	// 7
			Marry,			// 8
			Mail,			// 9
			VIP,			// 10
			Option,			// 11
			Forum,			// 12
			ErrorFeedback,	// 13
			Career,			// 14
			Share,			// 15
			Club,			// 16
			FriendCenter,	// 17
			GameHelper,		// 18
			StarCraft,		// 19
			Reserved2,		// 20
			Reserved3,		// 21
			Reserved4,		// 22
			Reserved5, 		// 23
		}
		[Serializable]
		public class ItemDesc : SerializableMetadata {
			public ItemType type;
			public string name;
			public string sprite;

			protected override void _Load(BinaryReader reader) {
				if(reader.ReadBoolean()) {
					this.name = reader.ReadString();
				}
				
				if(reader.ReadBoolean()) {
					this.sprite = reader.ReadString();
				}
				
				// Enum.Parse is case-sensitive here and throws ArgumentException for a name not in
				// ItemType. It also accepts a numeric string such as "5", which maps to Task.
				this.type = (ItemType)Enum.Parse(typeof(ItemType), reader.ReadString());
			}
		}
		
		public ItemDesc[] items;
		/// <summary>
		/// itemsOffline is read after items with the same element layout, so the two arrays can
		/// hold different entries and different counts.
		/// </summary>
		public ItemDesc[] itemsOffline;

		protected override void _Load(BinaryReader reader) {
			if(reader.ReadBoolean()) {
				this.items = new ItemDesc[reader.ReadInt32()];
				for(int i = 0; i < this.items.Length; ++i) {
					if(reader.ReadBoolean()) {
						this.items[i] = (ItemDesc)SerializeObjectFactory.Create(reader.ReadString());
						this.items[i].Load(reader);
					}
				}
			}
			
			if(reader.ReadBoolean()) {
				this.itemsOffline = new ItemDesc[reader.ReadInt32()];
				for(int i = 0; i < this.itemsOffline.Length; ++i) {
					if(reader.ReadBoolean()) {
						this.itemsOffline[i] = (ItemDesc)SerializeObjectFactory.Create(reader.ReadString());
						this.itemsOffline[i].Load(reader);
					}
				}
			}
			
			if(reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
		}
	}
}
