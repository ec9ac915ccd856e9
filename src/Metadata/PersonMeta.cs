/*
 * Holds item bag, gift bag, lottery and equipment settings as several Config subclasses, each
 * filling itself from a BinaryReader through its own _Load. Every _Load reads its fields in a
 * fixed order that runs alphabetically by field name, with the inherited name in its sorted slot,
 * and that order is the stored format. Strings and arrays carry a leading presence flag. Int32
 * values and Int32 array elements do not, and enums are stored as their member names.
 */
using System;
using System.IO;

namespace Metadata
{
	// 道具背包设置
	[Serializable]
	internal class ItemBagConfig : Config
	{
		public string forever;
		public string outofdate;
		public string day;
		public string hour;
		public string minute;
		public string second;
		public string used;
		public string will_sell;
		public string will_del;
		public string gain_money;
		public string money;
		public string bind;
		public string game_coin;
		public string sell;
		public string del;
		public string renew;
		public string rcash;
		public string bindrcash;
		public string gamecoin;
		public string give;
		public string sortule_unsort;
		public string sortrule_not_forever;
		public string sortrule_de_active;
		public string sortrule_forever;
		public string sortrule_give;
		public string level_low;
		public string will_use_trial_card;
		public string stop_action_first;
		public string will_use_expand_card;
		public string trial_card_out_of_date;
		public string in_trial_mode;
		public string exp;
		public string wrong_gender;
		public string sell_success;
		public string sell_failed;


		/// <summary>
		/// The empty constructor leaves every string null, and the fields get values only when
		/// _Load runs.
		/// </summary>
		public ItemBagConfig ()
		{

		}

		/// <summary>
		/// Reads thirty-five strings plus the inherited name, each behind its own flag. A record
		/// for this class is therefore at least 36 bytes, one false flag per field.
		/// </summary>
		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				this.bind = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.bindrcash = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.day = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.del = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.exp = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.forever = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.gain_money = reader.ReadString();
			}
			
			// game_coin is read before gamecoin because an underscore sorts ahead of a letter. The
			// two are separate fields with separate stream entries.
			if (reader.ReadBoolean()) {
				this.game_coin = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.gamecoin = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.give = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.hour = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.in_trial_mode = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.level_low = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.minute = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.money = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.outofdate = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.rcash = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.renew = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.second = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.sell = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.sell_failed = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.sell_success = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.sortrule_de_active = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.sortrule_forever = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.sortrule_give = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.sortrule_not_forever = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.sortule_unsort = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.stop_action_first = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.trial_card_out_of_date = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.used = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.will_del = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.will_sell = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.will_use_expand_card = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.will_use_trial_card = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.wrong_gender = reader.ReadString();
			}
		}
	}

	// 道具背包设置
	[Serializable]
	internal class ItemBagMenuItemName : Config
	{
		public string give;
		public string destroy;
		public string renew;
		public string use;
		public string equip;
		public string unequip;
		public string synthetic;


		public ItemBagMenuItemName ()
		{

		}

		/// <summary>
		/// Reads eight flagged strings, with the inherited name fourth, between give and renew.
		/// </summary>
		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				this.destroy = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.equip = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.give = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.renew = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.synthetic = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.unequip = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.use = reader.ReadString();
			}
		}
	}

	// 礼包
	[Serializable]
	internal class GiftBagString : Config
	{
		public string[] collocation;
		public string deadline;
		public string open_announce;


		public GiftBagString ()
		{

		}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				// collocation has a count and then one flag per element. A false element flag
				// leaves a null inside an array that still has the full count.
				this.collocation = new string[reader.ReadInt32()];
				for (int i=0; i<this.collocation.Length; ++i) {
					if (reader.ReadBoolean()) {
						this.collocation[i] = reader.ReadString();
					}
				}
			}
			
			if (reader.ReadBoolean()) {
				this.deadline = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.open_announce = reader.ReadString();
			}
		}
	}

	// 抽奖
	[Serializable]
	internal class LotteryString : Config
	{
		public string free_award_hint;
		public string charge_award_hint;
		public string lottery_count_zero;


		public LotteryString ()
		{

		}

		protected override void _Load(BinaryReader reader)
		{
			// charge_award_hint is read first even though it is declared second, because the reads
			// follow alphabetical order.
			if (reader.ReadBoolean()) {
				this.charge_award_hint = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.free_award_hint = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.lottery_count_zero = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
		}
	}

	// 道具系统之背包栏设置
	[Serializable]
	internal class BagSlotConfig : Config
	{
		public int cash;
		public MoneyType money_type;


		public BagSlotConfig ()
		{

		}

		protected override void _Load(BinaryReader reader)
		{
			// cash is a bare Int32 and money_type is a bare name string for Enum.Parse, which
			// throws ArgumentException if it is not a MoneyType member. Only name is optional
			// here.
			this.cash = reader.ReadInt32();
			this.money_type = (MoneyType)Enum.Parse(typeof(MoneyType), reader.ReadString());
			if (reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
		}
	}

	// 道具系统之装备栏配置
	[Serializable]
	internal class WearLocationAnimationConfig : Config
	{
		public int[] locations;		// 配置的装备位置开关
		public int[] watch_positions;
		/// <summary>
		/// A jagged array: each row has its own flag and count, so rows can differ in length or be
		/// null.
		/// </summary>
		public int[][] animations;		// 配置的装备系统动作下标


		public WearLocationAnimationConfig ()
		{

		}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				// Worked layout: flag true and count 2, then row 0 as flag true, count 3 and three
				// Int32 values, then row 1 as flag false. This gives an animations array of length
				// 2 with a 3-element first row and a null second row.
				this.animations = new int[reader.ReadInt32()][];
				for (int i=0; i<this.animations.Length; ++i) {
					if (reader.ReadBoolean()) {
						this.animations[i] = new int[reader.ReadInt32()];
						for (int i1=0; i1<this.animations[i].Length; ++i1) {
							this.animations[i][i1] = reader.ReadInt32();
						}
					}
				}
			}
			
			if (reader.ReadBoolean()) {
				// locations and watch_positions are flat Int32 arrays: one flag, one count, then
				// that many values with no per-element flags.
				this.locations = new int[reader.ReadInt32()];
				for (int i=0; i<this.locations.Length; ++i) {
					this.locations[i] = reader.ReadInt32();
				}
			}
			
			if (reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.watch_positions = new int[reader.ReadInt32()];
				for (int i=0; i<this.watch_positions.Length; ++i) {
					this.watch_positions[i] = reader.ReadInt32();
				}
			}
		}
	}

	[Serializable]
	internal class ShieldItemConfig : Config
	{
		public int[] item_ids;


		public ShieldItemConfig ()
		{

		}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				// item_ids comes before name in the stream. A missing array (false flag, stays
				// null) differs from an empty one (count zero).
				this.item_ids = new int[reader.ReadInt32()];
				for (int i=0; i<this.item_ids.Length; ++i) {
					this.item_ids[i] = reader.ReadInt32();
				}
			}
			
			if (reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
		}
	}
}
