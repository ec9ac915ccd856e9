/*
 * Defines network command messages for item selling, sending, shopping and use, key input,
 * level-up and multi-day-login rewards, lover features, mode questions, renaming and money
 * updates, each a Command subclass with plain public fields. Every class passes its COMMAND_TYPE
 * number to the Command base constructor. Its marshal writes the fields to an OctetsStream in a
 * fixed order, and its unmarshal reads them back in that same order with matching types. Clone
 * builds a fresh instance and copies every field, calling Clone on Octets, vector and nested
 * record fields so the copy shares none of them. Nested records and vectors are filled in place by
 * os.unmarshal, so each constructor creates them up front, and both methods return the stream they
 * were given so the caller can keep reading or writing.
 */
using LANRAREL.Rpcdata;
using LANRAREL.Common;

namespace LANRAREL
{
	/// <summary>
	/// Request carrying only an inventory slot position and a pocket type; on the wire it is an int
	/// followed by a byte.
	/// </summary>
	public class ItemSell : Command
	{
		/// <summary>
		/// Each class repeats this value as a literal in its base call below. Change both together,
		/// or the constant and the type handed to Command disagree.
		/// </summary>
		public const int COMMAND_TYPE = 4015;

		public int pos;
		public byte pocket_type;

		
		public ItemSell() : 
			base(4015)
		{
			pos = 0;
			pocket_type = 0;
		}
		/// <summary>
		/// Both fields are value types, so a plain field copy makes the clone fully independent.
		/// </summary>
		public override object Clone()
		{
			return(new ItemSell()
			{
				pos = this.pos,
				pocket_type = this.pocket_type,

			});
		}
		/// <summary>
		/// The statement order here is the wire order. unmarshal must read pos first and then
		/// pocket_type, or every value after the first mismatch is misread.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(pos);
			os.marshal(pocket_type);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// The int and byte readers must mirror the overloads marshal picked from each field's
			// C# type; changing a field's type means changing both methods.
			pos = os.unmarshal_int();
			pocket_type = os.unmarshal_byte();

			return os;
		}
	}

	/// <summary>
	/// Reply type 4016, one above ItemSell's 4015. It reports a retcode together with the item id,
	/// currency values and pocket type.
	/// </summary>
	public class ItemSell_Re : Command
	{
		public const int COMMAND_TYPE = 4016;

		public int retcode;
		public int id;
		/// <summary>
		/// Signed here, so marshal uses the sbyte overload and unmarshal_sbyte reads it back;
		/// ItemShopping's currency_type is an unsigned byte instead.
		/// </summary>
		public sbyte currency_type;
		public int currency;
		public byte pocket_type;

		
		public ItemSell_Re() : 
			base(4016)
		{
			retcode = 0;
			id = 0;
			currency_type = 0;
			currency = 0;
			pocket_type = 0;
		}
		public override object Clone()
		{
			return(new ItemSell_Re()
			{
				retcode = this.retcode,
				id = this.id,
				currency_type = this.currency_type,
				currency = this.currency,
				pocket_type = this.pocket_type,

			});
		}
		/// <summary>
		/// Writes five values: int retcode, int id, sbyte currency_type, int currency, byte
		/// pocket_type.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(id);
			os.marshal(currency_type);
			os.marshal(currency);
			os.marshal(pocket_type);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			id = os.unmarshal_int();
			currency_type = os.unmarshal_sbyte();
			currency = os.unmarshal_int();
			pocket_type = os.unmarshal_byte();

			return os;
		}
	}

	/// <summary>
	/// Request pairing an inventory slot and count with two variable-length Octets fields, the
	/// receiver name and the content.
	/// </summary>
	public class ItemSend : Command
	{
		public const int COMMAND_TYPE = 4017;

		public  Octets  receiver_name;
		public int item_pos;
		/// <summary>
		/// Unsigned, so it travels through the uint overload and is read with unmarshal_uint;
		/// assigning a negative count is not possible.
		/// </summary>
		public uint count;
		public  Octets  content;
		public byte pocket_type;

		
		public ItemSend() : 
			base(4017)
		{
			// Octets fields start as empty instances rather than null, so a newly built command
			// can be marshaled without setting them.
			receiver_name = new Octets();
			item_pos = 0;
			count = 0;
			content = new Octets();
			pocket_type = 0;
		}
		public override object Clone()
		{
			// The Octets fields are cloned, so editing the copy's receiver_name or content bytes
			// leaves this instance unchanged.
			return(new ItemSend()
			{
				receiver_name = (Octets)this.receiver_name.Clone(),
				item_pos = this.item_pos,
				count = this.count,
				content = (Octets)this.content.Clone(),
				pocket_type = this.pocket_type,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(receiver_name);
			os.marshal(item_pos);
			os.marshal(count);
			os.marshal(content);
			os.marshal(pocket_type);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// Octets fields are replaced by the object unmarshal_Octets returns, unlike nested
			// records, which are filled in place.
			receiver_name = os.unmarshal_Octets();
			item_pos = os.unmarshal_int();
			count = os.unmarshal_uint();
			content = os.unmarshal_Octets();
			pocket_type = os.unmarshal_byte();

			return os;
		}
	}

	/// <summary>
	/// Reply type 4018: a retcode, the receiver name as Octets, and the pocket type.
	/// </summary>
	public class ItemSend_Re : Command
	{
		public const int COMMAND_TYPE = 4018;

		public int retcode;
		public  Octets  receiver_name;
		public byte pocket_type;

		
		public ItemSend_Re() : 
			base(4018)
		{
			retcode = 0;
			receiver_name = new Octets();
			pocket_type = 0;
		}
		public override object Clone()
		{
			return(new ItemSend_Re()
			{
				retcode = this.retcode,
				receiver_name = (Octets)this.receiver_name.Clone(),
				pocket_type = this.pocket_type,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(receiver_name);
			os.marshal(pocket_type);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// Read order mirrors marshal: int, then Octets, then byte.
			retcode = os.unmarshal_int();
			receiver_name = os.unmarshal_Octets();
			pocket_type = os.unmarshal_byte();

			return os;
		}
	}

	/// <summary>
	/// Request holding one ShoppingDetail record followed by a currency byte; the record's own
	/// layout is defined by ShoppingDetail, not here.
	/// </summary>
	public class ItemShopping : Command
	{
		public const int COMMAND_TYPE = 4009;

		public  ShoppingDetail  detail;
		public byte currency_type;

		public ItemShopping() : base(4009)
		{
			// detail must be non-null before unmarshal runs, because unmarshal fills this object
			// instead of creating one.
			detail = new ShoppingDetail();
			currency_type = 0;
		}
		public override object Clone()
		{
			return(new ItemShopping()
			{
				detail = (ShoppingDetail)this.detail.Clone(),
				currency_type = this.currency_type,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(detail);
			os.marshal(currency_type);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// Fills the existing detail in place, then reads the currency byte that follows it.
			os.unmarshal(detail);
			currency_type = os.unmarshal_byte();

			return os;
		}
	}

	/// <summary>
	/// Request with a receiver name, a vector of ShoppingDetail records, and content, written in
	/// that order.
	/// </summary>
	public class ItemShoppingSend : Command
	{
		public const int COMMAND_TYPE = 4019;

		public  Octets  receiver_name;
		/// <summary>
		/// Marshaled as one unit between the two Octets fields, so its encoded length decides where
		/// content starts on read.
		/// </summary>
		public RpcDataVector<ShoppingDetail>  details;
		public  Octets  content;

		public ItemShoppingSend() : base(4019)
		{
			receiver_name = new Octets();
			// Starts empty; an empty vector is still marshaled, so the layout stays the same
			// whether or not any details were added.
			details = new RpcDataVector<ShoppingDetail>();
			content = new Octets();
		}
		public override object Clone()
		{
			return(new ItemShoppingSend()
			{
				receiver_name = (Octets)this.receiver_name.Clone(),
				details = (RpcDataVector<ShoppingDetail>)this.details.Clone(),
				content = (Octets)this.content.Clone(),

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(receiver_name);
			os.marshal(details);
			os.marshal(content);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			receiver_name = os.unmarshal_Octets();
			// Reads into the constructor's vector rather than replacing it, which is why the
			// constructor must create it.
			os.unmarshal(details);
			content = os.unmarshal_Octets();

			return os;
		}
	}

	/// <summary>
	/// Reply type 4020 carrying a retcode and the receiver name.
	/// </summary>
	public class ItemShoppingSend_Re : Command
	{
		public const int COMMAND_TYPE = 4020;

		public int retcode;
		public  Octets  receiver_name;

		public ItemShoppingSend_Re() : base(4020)
		{
			retcode = 0;
			receiver_name = new Octets();
		}
		public override object Clone()
		{
			return(new ItemShoppingSend_Re()
			{
				retcode = this.retcode,
				receiver_name = (Octets)this.receiver_name.Clone(),

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(receiver_name);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			receiver_name = os.unmarshal_Octets();

			return os;
		}
	}

	/// <summary>
	/// Reply type 4010, one above ItemShopping's 4009, with a retcode, an index value and a trial
	/// flag.
	/// </summary>
	public class ItemShopping_Re : Command
	{
		public const int COMMAND_TYPE = 4010;

		public int retcode;
		public int gshop_idx;
		/// <summary>
		/// Stored as a signed byte rather than a bool and sent with the sbyte overload.
		/// </summary>
		public sbyte is_trial;

		public ItemShopping_Re() : base(4010)
		{
			retcode = 0;
			gshop_idx = 0;
			is_trial = 0;
		}
		public override object Clone()
		{
			return(new ItemShopping_Re()
			{
				retcode = this.retcode,
				gshop_idx = this.gshop_idx,
				is_trial = this.is_trial,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(gshop_idx);
			os.marshal(is_trial);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			gshop_idx = os.unmarshal_int();
			is_trial = os.unmarshal_sbyte();

			return os;
		}
	}

	/// <summary>
	/// Request for using items from a slot; count, reserved1, content and pocket_type follow the
	/// position.
	/// </summary>
	public class ItemUse : Command
	{
		public const int COMMAND_TYPE = 4003;

		public int pos;
		public int count; // 一次使用数量，默认为1个
		/// <summary>
		/// Occupies a fixed slot between count and content in the wire order; removing it would
		/// shift where content and pocket_type are read.
		/// </summary>
		public int reserved1;
		public  Octets  content;
		public byte pocket_type;

		
		public ItemUse() : 
			base(4003)
		{
			pos = 0;
			count = 1;
			reserved1 = 0;
			content = new Octets();
			pocket_type = 0;
		}
		public override object Clone()
		{
			return(new ItemUse()
			{
				pos = this.pos,
				count = this.count,
				reserved1 = this.reserved1,
				content = (Octets)this.content.Clone(),
				pocket_type = this.pocket_type,

			});
		}
		/// <summary>
		/// Wire order is int pos, int count, int reserved1, Octets content, byte pocket_type.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(pos);
			os.marshal(count);
			os.marshal(reserved1);
			os.marshal(content);
			os.marshal(pocket_type);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			pos = os.unmarshal_int();
			count = os.unmarshal_int();
			reserved1 = os.unmarshal_int();
			content = os.unmarshal_Octets();
			pocket_type = os.unmarshal_byte();

			return os;
		}
	}

	/// <summary>
	/// Notification type 4005 with slot position, item id, count and pocket type; count starts at 0
	/// here, unlike ItemUse.
	/// </summary>
	public class ItemUseNotify : Command
	{
		public const int COMMAND_TYPE = 4005;

		public int pos;
		public int id;
		public int count;
		public byte pocket_type;

		
		public ItemUseNotify() : 
			base(4005)
		{
			pos = 0;
			id = 0;
			count = 0;
			pocket_type = 0;
		}
		public override object Clone()
		{
			return(new ItemUseNotify()
			{
				pos = this.pos,
				id = this.id,
				count = this.count,
				pocket_type = this.pocket_type,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(pos);
			os.marshal(id);
			os.marshal(count);
			os.marshal(pocket_type);

			return os;
		}
		/// <summary>
		/// Reads three ints and then a byte, the same order marshal writes them.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			pos = os.unmarshal_int();
			id = os.unmarshal_int();
			count = os.unmarshal_int();
			pocket_type = os.unmarshal_byte();

			return os;
		}
	}

	/// <summary>
	/// Reply type 4004 giving a retcode, the slot position and the pocket type.
	/// </summary>
	public class ItemUse_Re : Command
	{
		public const int COMMAND_TYPE = 4004;

		public int retcode;
		public int pos;
		public byte pocket_type;

		
		public ItemUse_Re() : 
			base(4004)
		{
			retcode = 0;
			pos = 0;
			pocket_type = 0;
		}
		public override object Clone()
		{
			return(new ItemUse_Re()
			{
				retcode = this.retcode,
				pos = this.pos,
				pocket_type = this.pocket_type,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(pos);
			os.marshal(pocket_type);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			pos = os.unmarshal_int();
			pocket_type = os.unmarshal_byte();

			return os;
		}
	}

	/// <summary>
	/// Carries a single ByteVector; the whole payload is that vector's own encoding.
	/// </summary>
	public class KeyRhythm : Command
	{
		public const int COMMAND_TYPE = 1061;

		/// <summary>
		/// A byte vector here, while KeyStar uses a ShortVector under the same field name. Their
		/// encodings differ, so one class cannot decode the other's message.
		/// </summary>
		public ByteVector keygroup;

		public KeyRhythm() : base(1061)
		{
			keygroup = new ByteVector();
		}
		public override object Clone()
		{
			return(new KeyRhythm()
			{
				keygroup = (ByteVector)this.keygroup.Clone(),

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(keygroup);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// Fills the existing keygroup in place, so it must not be null before unmarshal.
			os.unmarshal(keygroup);

			return os;
		}
	}

	/// <summary>
	/// Same shape as KeyRhythm but with short elements and type 1069.
	/// </summary>
	public class KeyStar : Command
	{
		public const int COMMAND_TYPE = 1069;

		public ShortVector keygroup;

		public KeyStar() : base(1069)
		{
			keygroup = new ShortVector();
		}
		public override object Clone()
		{
			return(new KeyStar()
			{
				keygroup = (ShortVector)this.keygroup.Clone(),

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(keygroup);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(keygroup);

			return os;
		}
	}

	/// <summary>
	/// Notification with a single long value, read back with unmarshal_long.
	/// </summary>
	public class LevelUpRewardInfoNotify : Command
	{
		public const int COMMAND_TYPE = 3200;

		public long reward_obtain_mask;
		
		public LevelUpRewardInfoNotify() : 
			base(3200)
		{
			reward_obtain_mask = 0;
		}
		public override object Clone()
		{
			return(new LevelUpRewardInfoNotify()
			{
				reward_obtain_mask = this.reward_obtain_mask,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(reward_obtain_mask);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			reward_obtain_mask = os.unmarshal_long();

			return os;
		}
	}

	/// <summary>
	/// Request naming one reward by id; as a byte, id ranges from 0 to 255.
	/// </summary>
	public class LevelUpRewardObtain : Command
	{
		public const int COMMAND_TYPE = 3201;

		public byte id;
		
		public LevelUpRewardObtain() : 
			base(3201)
		{
			id = 0;
		}
		public override object Clone()
		{
			return(new LevelUpRewardObtain()
			{
				id = this.id,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(id);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			id = os.unmarshal_byte();

			return os;
		}
	}

	/// <summary>
	/// Reply type 3202: an int retcode followed by the byte id, which must be read in that order.
	/// </summary>
	public class LevelUpRewardObtain_Re : Command
	{
		public const int COMMAND_TYPE = 3202;

		public int retcode;
		public byte id;
		
		public LevelUpRewardObtain_Re() : 
			base(3202)
		{
			retcode = 0;
			id = 0;
		}
		public override object Clone()
		{
			return(new LevelUpRewardObtain_Re()
			{
				retcode = this.retcode,
				id = this.id,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(id);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			id = os.unmarshal_byte();

			return os;
		}
	}

	/// <summary>
	/// Notification with one int event id.
	/// </summary>
	public class LoveEventFinishNotify : Command
	{
		public const int COMMAND_TYPE = 2209;

		public int event_id;
		
		public LoveEventFinishNotify() : 
			base(2209)
		{
			event_id = 0;
		}
		public override object Clone()
		{
			return(new LoveEventFinishNotify()
			{
				event_id = this.event_id,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(event_id);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			event_id = os.unmarshal_int();

			return os;
		}
	}

	/// <summary>
	/// Notification with one long value; marshal picks the long overload from the field type.
	/// </summary>
	public class LoveValueNotify : Command
	{
		public const int COMMAND_TYPE = 2206;

		public long love_value;
		
		public LoveValueNotify() : 
			base(2206)
		{
			love_value = 0;
		}
		public override object Clone()
		{
			return(new LoveValueNotify()
			{
				love_value = this.love_value,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(love_value);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			love_value = os.unmarshal_long();

			return os;
		}
	}

	/// <summary>
	/// Notification with one int team value.
	/// </summary>
	public class LoverAeratinEndNotify : Command
	{
		public const int COMMAND_TYPE = 1090;

		public int team;
		
		public LoverAeratinEndNotify() : 
			base(1090)
		{
			team = 0;
		}
		public override object Clone()
		{
			return(new LoverAeratinEndNotify()
			{
				team = this.team,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(team);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			team = os.unmarshal_int();

			return os;
		}
	}

	/// <summary>
	/// One long field; LoverForceBreakNotify and LoverNotify have the same layout, so only the
	/// command type tells these messages apart.
	/// </summary>
	public class LoverBreakNotify : Command
	{
		public const int COMMAND_TYPE = 2212;

		public long lover;
		
		public LoverBreakNotify() : 
			base(2212)
		{
			lover = 0;
		}
		public override object Clone()
		{
			return(new LoverBreakNotify()
			{
				lover = this.lover,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(lover);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			lover = os.unmarshal_long();

			return os;
		}
	}

	/// <summary>
	/// Has no fields; marshal and unmarshal leave the stream untouched, so the command type alone
	/// makes up the message.
	/// </summary>
	public class LoverEventsGet : Command
	{
		public const int COMMAND_TYPE = 2207;

		public LoverEventsGet() : 
			base(2207)
		{
		}
		/// <summary>
		/// There is no state to copy, so a new instance is already an exact clone.
		/// </summary>
		public override object Clone()
		{
			LoverEventsGet p = new LoverEventsGet();
			return p;
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			return os;
		}
	}

	/// <summary>
	/// Reply type 2208 carrying a vector of GPair records.
	/// </summary>
	public class LoverEventsGet_Re : Command
	{
		public const int COMMAND_TYPE = 2208;

		public RpcDataVector<GPair>  list;
		
		public LoverEventsGet_Re() : 
			base(2208)
		{
			list = new RpcDataVector<GPair>();
		}
		public override object Clone()
		{
			return(new LoverEventsGet_Re()
			{
				list = (RpcDataVector<GPair>)this.list.Clone(),

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(list);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// Fills the existing list in place; the constructor's empty vector is the target.
			os.unmarshal(list);

			return os;
		}
	}

	/// <summary>
	/// Same single-long layout as LoverBreakNotify, under type 2205.
	/// </summary>
	public class LoverForceBreakNotify : Command
	{
		public const int COMMAND_TYPE = 2205;

		public long lover;
		
		public LoverForceBreakNotify() : 
			base(2205)
		{
			lover = 0;
		}
		public override object Clone()
		{
			return(new LoverForceBreakNotify()
			{
				lover = this.lover,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(lover);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			lover = os.unmarshal_long();

			return os;
		}
	}

	/// <summary>
	/// Another field-free request; marshal writes nothing beyond what Command handles.
	/// </summary>
	public class LoverGetInfo : Command
	{
		public const int COMMAND_TYPE = 2201;

		public LoverGetInfo() : 
			base(2201)
		{
		}
		public override object Clone()
		{
			LoverGetInfo p = new LoverGetInfo();
			return p;
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			return os;
		}
	}

	/// <summary>
	/// Reply with an int retcode followed by two nested records, LoverShip and LoverShare.
	/// </summary>
	public class LoverGetInfo_Re : Command
	{
		public const int COMMAND_TYPE = 2202;

		public int retcode;
		public  LoverShip  lovership;
		public  LoverShare  lovershare;
		
		public LoverGetInfo_Re() : 
			base(2202)
		{
			retcode = 0;
			// Both records are created here because unmarshal fills them in place and would fail
			// on null.
			lovership = new LoverShip();
			lovershare = new LoverShare();
		}
		public override object Clone()
		{
			// Both nested records are cloned, so the copy does not share them with this instance.
			return(new LoverGetInfo_Re()
			{
				retcode = this.retcode,
				lovership = (LoverShip)this.lovership.Clone(),
				lovershare = (LoverShare)this.lovershare.Clone(),

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(lovership);
			os.marshal(lovershare);

			return os;
		}
		/// <summary>
		/// Reads the retcode as a value, then fills lovership and then lovershare in place,
		/// matching marshal's order.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			os.unmarshal(lovership);
			os.unmarshal(lovershare);

			return os;
		}
	}

	/// <summary>
	/// Notification with two longs and a byte: roleid, lover, lover_type.
	/// </summary>
	public class LoverInfoUpdateNotify : Command
	{
		public const int COMMAND_TYPE = 3118;

		public long roleid;
		public long lover;
		public byte lover_type;

		public LoverInfoUpdateNotify() : base(3118)
		{
			roleid = 0;
			lover = 0;
			lover_type = 0;
		}
		public override object Clone()
		{
			return(new LoverInfoUpdateNotify()
			{
				roleid = this.roleid,
				lover = this.lover,
				lover_type = this.lover_type,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(lover);
			os.marshal(lover_type);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			lover = os.unmarshal_long();
			lover_type = os.unmarshal_byte();

			return os;
		}
	}

	/// <summary>
	/// Notification with one long field, type 2211.
	/// </summary>
	public class LoverNotify : Command
	{
		public const int COMMAND_TYPE = 2211;

		public long lover;
		
		public LoverNotify() : 
			base(2211)
		{
			lover = 0;
		}
		public override object Clone()
		{
			return(new LoverNotify()
			{
				lover = this.lover,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(lover);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			lover = os.unmarshal_long();

			return os;
		}
	}

	/// <summary>
	/// Notification carrying only a LoverShip record, filled in place on read.
	/// </summary>
	public class LoverPrivateNotify : Command
	{
		public const int COMMAND_TYPE = 2200;

		public  LoverShip  lovership;
		
		public LoverPrivateNotify() : 
			base(2200)
		{
			lovership = new LoverShip();
		}
		public override object Clone()
		{
			return(new LoverPrivateNotify()
			{
				lovership = (LoverShip)this.lovership.Clone(),

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(lovership);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(lovership);

			return os;
		}
	}

	/// <summary>
	/// Notification with one int value.
	/// </summary>
	public class LuckyPointNotify : Command
	{
		public const int COMMAND_TYPE = 4505;

		public int point_num;
		
		public LuckyPointNotify() : 
			base(4505)
		{
			point_num = 0;
		}
		public override object Clone()
		{
			return(new LuckyPointNotify()
			{
				point_num = this.point_num,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(point_num);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			point_num = os.unmarshal_int();

			return os;
		}
	}

	/// <summary>
	/// Notification with an int type, a long role value and a vector of DanceModeQuestion records,
	/// in that order.
	/// </summary>
	public class ModeQuestionNotify : Command
	{
		public const int COMMAND_TYPE = 1120;

		public int type;
		public long aroleid;
		public RpcDataVector<DanceModeQuestion>  questions;

		public ModeQuestionNotify() : base(1120)
		{
			type = 0;
			aroleid = 0;
			questions = new RpcDataVector<DanceModeQuestion>();
		}
		public override object Clone()
		{
			return(new ModeQuestionNotify()
			{
				type = this.type,
				aroleid = this.aroleid,
				questions = (RpcDataVector<DanceModeQuestion>)this.questions.Clone(),

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(type);
			os.marshal(aroleid);
			os.marshal(questions);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			type = os.unmarshal_int();
			aroleid = os.unmarshal_long();
			// The vector is filled in place after the two scalar fields are read.
			os.unmarshal(questions);

			return os;
		}
	}

	/// <summary>
	/// Request with two ints, id then option.
	/// </summary>
	public class ModeQuestionPlayerResponse : Command
	{
		public const int COMMAND_TYPE = 1121;

		public int id;
		public int option;

		public ModeQuestionPlayerResponse() : base(1121)
		{
			id = 0;
			option = 0;
		}
		public override object Clone()
		{
			return(new ModeQuestionPlayerResponse()
			{
				id = this.id,
				option = this.option,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(id);
			os.marshal(option);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			id = os.unmarshal_int();
			option = os.unmarshal_int();

			return os;
		}
	}

	/// <summary>
	/// Reply type 1122: an int ret followed by the same id and option fields as the request.
	/// </summary>
	public class ModeQuestionPlayerResponse_Re : Command
	{
		public const int COMMAND_TYPE = 1122;

		public int ret;
		public int id;
		public int option;

		public ModeQuestionPlayerResponse_Re() : base(1122)
		{
			ret = 0;
			id = 0;
			option = 0;
		}
		public override object Clone()
		{
			return(new ModeQuestionPlayerResponse_Re()
			{
				ret = this.ret,
				id = this.id,
				option = this.option,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(ret);
			os.marshal(id);
			os.marshal(option);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			ret = os.unmarshal_int();
			id = os.unmarshal_int();
			option = os.unmarshal_int();

			return os;
		}
	}

	/// <summary>
	/// Notification with an int team and an int value.
	/// </summary>
	public class ModeQuestionPrivityNotify : Command
	{
		public const int COMMAND_TYPE = 1124;

		public int team;
		public int value;

		public ModeQuestionPrivityNotify() : base(1124)
		{
			team = 0;
			value = 0;
		}
		public override object Clone()
		{
			return(new ModeQuestionPrivityNotify()
			{
				team = this.team,
				value = this.value,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(team);
			os.marshal(value);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			team = os.unmarshal_int();
			value = os.unmarshal_int();

			return os;
		}
	}

	/// <summary>
	/// Result message mixing widths: int, int, double, long, int. Each reader below must match both
	/// the type and the position of its field.
	/// </summary>
	public class ModeQuestionResult : Command
	{
		public const int COMMAND_TYPE = 1123;

		public int result;
		public int lover_add_value;
		/// <summary>
		/// The only double in this file; it uses the double overload and unmarshal_double, so
		/// changing it to float or int alters the wire form.
		/// </summary>
		public double score_add_value;
		public long lover;
		public int option;

		public ModeQuestionResult() : base(1123)
		{
			result = 0;
			lover_add_value = 0;
			score_add_value = 0.0;
			lover = 0;
			option = 0;
		}
		public override object Clone()
		{
			return(new ModeQuestionResult()
			{
				result = this.result,
				lover_add_value = this.lover_add_value,
				score_add_value = this.score_add_value,
				lover = this.lover,
				option = this.option,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(result);
			os.marshal(lover_add_value);
			os.marshal(score_add_value);
			os.marshal(lover);
			os.marshal(option);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			result = os.unmarshal_int();
			lover_add_value = os.unmarshal_int();
			// Read as a double between the two ints and the long, matching marshal's order
			// exactly.
			score_add_value = os.unmarshal_double();
			lover = os.unmarshal_long();
			option = os.unmarshal_int();

			return os;
		}
	}

	/// <summary>
	/// Request carrying the new name as raw Octets.
	/// </summary>
	public class ModifyName : Command
	{
		public const int COMMAND_TYPE = 3000;

		public  Octets  new_name;
		
		public ModifyName() : 
			base(3000)
		{
			new_name = new Octets();
		}
		public override object Clone()
		{
			return(new ModifyName()
			{
				new_name = (Octets)this.new_name.Clone(),

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(new_name);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			new_name = os.unmarshal_Octets();

			return os;
		}
	}

	/// <summary>
	/// Reply type 3001: a retcode followed by the name as Octets.
	/// </summary>
	public class ModifyName_Re : Command
	{
		public const int COMMAND_TYPE = 3001;

		public int retcode;
		public  Octets  new_name;
		
		public ModifyName_Re() : 
			base(3001)
		{
			retcode = 0;
			new_name = new Octets();
		}
		public override object Clone()
		{
			return(new ModifyName_Re()
			{
				retcode = this.retcode,
				new_name = (Octets)this.new_name.Clone(),

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(new_name);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			new_name = os.unmarshal_Octets();

			return os;
		}
	}

	/// <summary>
	/// Notification with five ints: an item id followed by four added amounts, written and read in
	/// declaration order.
	/// </summary>
	public class MoneyBagOpenNotify : Command
	{
		public const int COMMAND_TYPE = 4027;

		public int itemid;
		public int exp_add;
		public int money_add;
		public int bindcash_add;
		public int gscash_add;
		
		public MoneyBagOpenNotify() : 
			base(4027)
		{
			itemid = 0;
			exp_add = 0;
			money_add = 0;
			bindcash_add = 0;
			gscash_add = 0;
		}
		public override object Clone()
		{
			return(new MoneyBagOpenNotify()
			{
				itemid = this.itemid,
				exp_add = this.exp_add,
				money_add = this.money_add,
				bindcash_add = this.bindcash_add,
				gscash_add = this.gscash_add,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(itemid);
			os.marshal(exp_add);
			os.marshal(money_add);
			os.marshal(bindcash_add);
			os.marshal(gscash_add);

			return os;
		}
		/// <summary>
		/// Five unmarshal_int calls, one per field, in marshal's order; reordering the fields in
		/// either method swaps the values.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			itemid = os.unmarshal_int();
			exp_add = os.unmarshal_int();
			money_add = os.unmarshal_int();
			bindcash_add = os.unmarshal_int();
			gscash_add = os.unmarshal_int();

			return os;
		}
	}

	/// <summary>
	/// Notification with a single int money value.
	/// </summary>
	public class MoneyNotify : Command
	{
		public const int COMMAND_TYPE = 2005;

		public int money;
		
		public MoneyNotify() : 
			base(2005)
		{
			money = 0;
		}
		public override object Clone()
		{
			return(new MoneyNotify()
			{
				money = this.money,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(money);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			money = os.unmarshal_int();

			return os;
		}
	}

	/// <summary>
	/// Request naming one day as a byte, so the value ranges from 0 to 255.
	/// </summary>
	public class MultiDayLoginObtainPrimaryReward : Command
	{
		public const int COMMAND_TYPE = 3301;

		public byte day;
		
		public MultiDayLoginObtainPrimaryReward() : 
			base(3301)
		{
			day = 0;
		}
		public override object Clone()
		{
			return(new MultiDayLoginObtainPrimaryReward()
			{
				day = this.day,

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(day);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			day = os.unmarshal_byte();

			return os;
		}
	}

	/// <summary>
	/// Notification carrying one MultiDayLogin record, which is filled in place on read.
	/// </summary>
	public class MultiDayLoginPrimaryDetailNotify : Command
	{
		public const int COMMAND_TYPE = 3300;

		public  MultiDayLogin  info;
		
		public MultiDayLoginPrimaryDetailNotify() : 
			base(3300)
		{
			// Created here so unmarshal has an object to fill.
			info = new MultiDayLogin();
		}
		public override object Clone()
		{
			return(new MultiDayLoginPrimaryDetailNotify()
			{
				info = (MultiDayLogin)this.info.Clone(),

			});
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(info);

			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(info);

			return os;
		}
	}
}
