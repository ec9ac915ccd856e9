/*
 * Defines the base inventory item record and two derived records, a trial card and a gift bag,
 * each filled from a BinaryReader by its own _Load. Fields are read in alphabetical order of their
 * names. The derived fields fall between base fields in that order, so each derived override
 * repeats the whole base sequence with its own reads slotted in, and does not call the base _Load.
 * The gift bag also reads a list of nested gift entries, each created by name through
 * SerializeObjectFactory.
 */
using System;


/// <summary>
/// 可增加物品时, 待修改的地方:
/// 1,IvtrItemTemplate类及其所在文件: 增加子类,如有新类型;修改_Load
/// 2,CIvtrItem类: 增加对应的功能接口
/// 3,ItemIconCreator: 增加响应的功能,如使用/激活等等
/// 4,ItemTextureDatabaseWriter: 增加图片路径 
/// </summary>
namespace Metadata
{
	[System.Serializable]
	public class IvtrItemTemplate : Template
	{
		public string description;
		public int name_color;
		public ItemType element_type;
		public Gender gender;
		
		public string boy_icon_name;			// 道具icon路径 男
		public string girl_icon_name;  			// 道具icon路径 女

		public int proc_type;  					// 类型,如生活用品/武功/宝石/背包/书籍
		public int is_baby_item;				// 小朋友道具: 小朋友与大人互相赠送/交换
		
		public int can_sell;
		public int price;  						// 售价
		public int sell_coin_type;

		public int can_recharge;  				// 已取消 
		
		public int pilelimit;  					// 允许的最大堆叠数
		
		public string fileName;  				// 模型文件名

		public int ver;

		public int sub_category;  				// 分类
		//新增的，供开发使用，只在GM工具用到 

		public int sub_category2;

		public float scale;  					// 模型的放缩大小

		public string class_name;  				// 类名

		public string boy_model_path;  			// 模型路径
		public string girl_model_path;  		// 模型路径
		 
		public int equip_location;				// 道具脚本类型(见Metadata.EquipLocation)

		//另加的性质
		public string attach_file;  			// 配饰附着形象
		
		public bool luxury;						// 奢侈品,出售时需提示

		protected override void _Load (System.IO.BinaryReader reader)
		{
			// Each optional string is stored as a boolean flag, followed by a length-prefixed
			// string only when the flag is true. On a newly created instance, a false flag leaves
			// the field null.
			if(reader.ReadBoolean())
			{
				this.attach_file = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.boy_icon_name = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.boy_model_path = reader.ReadString();
			}
			// can_recharge is still read even though its field is marked as dropped. Removing this
			// four-byte read would shift every value after it.
			this.can_recharge = reader.ReadInt32();
			this.can_sell = reader.ReadInt32();
			if(reader.ReadBoolean())
			{
				this.class_name = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.description = reader.ReadString();
			}
			// element_type is stored as an ItemType member name. An unrecognised name makes
			// Enum.Parse throw, which ends the load.
			this.element_type = (ItemType)((int)System.Enum.Parse (typeof(ItemType), reader.ReadString()));
			this.equip_location = reader.ReadInt32();
			if(reader.ReadBoolean())
			{
				this.fileName = reader.ReadString();
			}
			this.gender = (Gender)((int)System.Enum.Parse (typeof(Gender), reader.ReadString()));
			if(reader.ReadBoolean())
			{
				this.girl_icon_name = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.girl_model_path = reader.ReadString();
			}
			// id and name are inherited fields. They are still read here at their alphabetical
			// positions.
			this.id = reader.ReadInt32();
			this.is_baby_item = reader.ReadInt32();
			this.luxury = reader.ReadBoolean();
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
			this.name_color = reader.ReadInt32();
			this.pilelimit = reader.ReadInt32();
			this.price = reader.ReadInt32();
			this.proc_type = reader.ReadInt32();
			// scale is a four-byte float read with ReadSingle, unlike the Int32 values around it.
			this.scale = reader.ReadSingle();
			this.sell_coin_type = reader.ReadInt32();
			this.sub_category = reader.ReadInt32();
			this.sub_category2 = reader.ReadInt32();
			this.ver = reader.ReadInt32();
		}
	}
	
	[System.Serializable]
	public class TrialCardTemplate : IvtrItemTemplate
	{
		public int level_limit;		// 级别限制
		public int[] trial_types;  	// 体验卷效果类型
		public int trial_time;  	// 体验卷使用持续时间(按分钟计算)

		/// <summary>
		/// This is the base sequence with level_limit, trial_time and trial_types inserted at their
		/// alphabetical positions. Any change to the base field reads must be mirrored here and in
		/// GiftBagTemplate, or the two record kinds will misread their streams.
		/// </summary>
		protected override void _Load (System.IO.BinaryReader reader)
		{
			if(reader.ReadBoolean())
			{
				this.attach_file = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.boy_icon_name = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.boy_model_path = reader.ReadString();
			}
			this.can_recharge = reader.ReadInt32();
			this.can_sell = reader.ReadInt32();
			if(reader.ReadBoolean())
			{
				this.class_name = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.description = reader.ReadString();
			}
			this.element_type = (ItemType)((int)System.Enum.Parse (typeof(ItemType), reader.ReadString()));
			this.equip_location = reader.ReadInt32();
			if(reader.ReadBoolean())
			{
				this.fileName = reader.ReadString();
			}
			this.gender = (Gender)((int)System.Enum.Parse (typeof(Gender), reader.ReadString()));
			if(reader.ReadBoolean())
			{
				this.girl_icon_name = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.girl_model_path = reader.ReadString();
			}
			this.id = reader.ReadInt32();
			this.is_baby_item = reader.ReadInt32();
			// level_limit sorts between is_baby_item and luxury, which is why it is read in the
			// middle of the inherited values.
			this.level_limit = reader.ReadInt32();
			this.luxury = reader.ReadBoolean();
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
			this.name_color = reader.ReadInt32();
			this.pilelimit = reader.ReadInt32();
			this.price = reader.ReadInt32();
			this.proc_type = reader.ReadInt32();
			this.scale = reader.ReadSingle();
			this.sell_coin_type = reader.ReadInt32();
			this.sub_category = reader.ReadInt32();
			this.sub_category2 = reader.ReadInt32();
			this.trial_time = reader.ReadInt32();
			// trial_types uses the int-array layout. For example, true, then 2, then two values
			// spans 1 + 4 + 8 = 13 bytes. A false flag leaves the field null.
			if(reader.ReadBoolean())
			{
				this.trial_types = new int[reader.ReadInt32()];
				for (int i = 0; i < this.trial_types.Length; i++)
				{
					this.trial_types[i] = reader.ReadInt32();
				}
			}
			this.ver = reader.ReadInt32();
		}
	}

	[System.Serializable]
	public class GiftBagTemplate : IvtrItemTemplate
	{
		[System.Serializable]
		public class Gift : SerializableMetadata
		{
			public int id;				// 道具编号
			public int count;  			// 道具数量
			public int collocation;  	// 道具搭配
			public int deadline;  		// 道具失效
			public int level_lower_bound; // 使用最小等级
			public int level_upper_bound; // 使用最大等级
			public float weight; 		// 权重
			public bool is_binding; 	// 是否绑定
			public string description;  // 奖品描述

			/// <summary>
			/// This id belongs to the gift entry itself and is separate from the bag's template id.
			/// </summary>
			protected override void _Load (System.IO.BinaryReader reader)
			{
				this.collocation = reader.ReadInt32();
				this.count = reader.ReadInt32();
				this.deadline = reader.ReadInt32();
				if(reader.ReadBoolean())
				{
					this.description = reader.ReadString();
				}
				this.id = reader.ReadInt32();
				this.is_binding = reader.ReadBoolean();
				this.level_lower_bound = reader.ReadInt32();
				this.level_upper_bound = reader.ReadInt32();
				// weight is read as a four-byte float.
				this.weight = reader.ReadSingle();
			}
		}
		
		public GiftBagTemplate.Gift[] gifts;
		public int open_level;		// 礼品包开启要求最低等级
		public int auto_use;  		// 是否自动使用
		public int can_trade;

		/// <summary>
		/// auto_use, can_trade, gifts and open_level are interleaved with the base fields in
		/// alphabetical order, so this override cannot hand the shared part to the base _Load.
		/// </summary>
		protected override void _Load (System.IO.BinaryReader reader)
		{
			if(reader.ReadBoolean())
			{
				this.attach_file = reader.ReadString();
			}
			this.auto_use = reader.ReadInt32();
			if(reader.ReadBoolean())
			{
				this.boy_icon_name = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.boy_model_path = reader.ReadString();
			}
			this.can_recharge = reader.ReadInt32();
			this.can_sell = reader.ReadInt32();
			this.can_trade = reader.ReadInt32();
			if(reader.ReadBoolean())
			{
				this.class_name = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.description = reader.ReadString();
			}
			this.element_type = (ItemType)((int)System.Enum.Parse (typeof(ItemType), reader.ReadString()));
			this.equip_location = reader.ReadInt32();
			if(reader.ReadBoolean())
			{
				this.fileName = reader.ReadString();
			}
			this.gender = (Gender)((int)System.Enum.Parse (typeof(Gender), reader.ReadString())); 
			if(reader.ReadBoolean())
			{
				this.gifts = new GiftBagTemplate.Gift[reader.ReadInt32()];
				for (int i = 0; i < this.gifts.Length; i++)
				{
					// Each gift carries its own flag and type name. An entry whose flag is false
					// stays null in gifts.
					if(reader.ReadBoolean())
					{
						this.gifts[i] = (GiftBagTemplate.Gift)SerializeObjectFactory.Create(reader.ReadString());
						this.gifts[i].Load(reader);
					}
				}
			}
			if(reader.ReadBoolean())
			{
				this.girl_icon_name = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.girl_model_path = reader.ReadString();
			}
			this.id = reader.ReadInt32();
			this.is_baby_item = reader.ReadInt32();
			this.luxury = reader.ReadBoolean();
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
			this.name_color = reader.ReadInt32();
			// open_level sorts between name_color and pilelimit.
			this.open_level = reader.ReadInt32();
			this.pilelimit = reader.ReadInt32();
			this.price = reader.ReadInt32();
			this.proc_type = reader.ReadInt32();
			this.scale = reader.ReadSingle();
			this.sell_coin_type = reader.ReadInt32();
			this.sub_category = reader.ReadInt32();
			this.sub_category2 = reader.ReadInt32();
			this.ver = reader.ReadInt32();
		}
	}
}
