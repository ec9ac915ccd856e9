/*
 * Defines records for body and face animations, non-dance actions (a shared base plus
 * single-person and two-person variants), action restriction rules, effects and logos. Each class
 * fills itself in _Load from a BinaryReader, reading fields in alphabetical order of their names.
 * Optional strings come after a boolean presence flag, and enum values are stored as member names
 * parsed with Enum.Parse. The two action variants repeat the base's reads instead of calling the
 * base _Load, because their own fields fall between the base fields in that order.
 */
using System;


// 动作修改时需要修改的地方:1,该类所在文件; 2,"name_xxx.txt",编辑器的GUI和Writer去掉对应部分的复选框

namespace Metadata
{
	[System.Serializable]
	public class AnimationTemplate : Template
	{
		public string fileName;
		public string linkAnimation;
		public string dir;
		public int ver;
		public AnimationType type;
		public Gender gender;
		
		protected override void _Load (System.IO.BinaryReader reader)
		{
			// dir sorts before fileName, so it is read first even though it is declared after it.
			if(reader.ReadBoolean())
			{
				this.dir = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.fileName = reader.ReadString();
			}
			// gender has no flag in front of it. The stream must hold a Gender member name here,
			// or Enum.Parse throws.
			this.gender = (Gender)((int)System.Enum.Parse (typeof(Gender), reader.ReadString()));
			this.id = reader.ReadInt32();
			if(reader.ReadBoolean())
			{
				this.linkAnimation = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
			// type is the second required enum name in this record, after gender.
			this.type = (AnimationType)((int)System.Enum.Parse (typeof(AnimationType), reader.ReadString()));
			this.ver = reader.ReadInt32();
		}
	}
	
		[System.Serializable]
	public class FaceAnimationTemplate : Template
	{
		public string dir;
		public FaceAnimationType type;
		public int ver;
		
		protected override void _Load (System.IO.BinaryReader reader)
		{
			if(reader.ReadBoolean())
			{
				this.dir = reader.ReadString();
			}
			this.id = reader.ReadInt32();
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
			// FaceAnimationType is parsed from its name. The (int) unboxing needs the enum to have
			// an int underlying type.
			this.type = (FaceAnimationType)((int)System.Enum.Parse (typeof(FaceAnimationType), reader.ReadString()));
			this.ver = reader.ReadInt32();
		}
	}

	[System.Serializable]
	public class BaseNonDanceActionTemplate : Template
	{
		public ActionType action_type;		// 动作类型(单人,双人接受者,双人发起者)
		public int room_action_type;		// 动作分类,室外/室内/跳舞中
		public string command;				// 激活命令,输入到聊天窗口
		public bool show_in_list;			// 指出动作是否显示在动作菜单里, 为Insert动作该参数为false
		public string icon_path;			// 图标路径
		// 发出者的性别
		public Gender initiator_gender;		
		public int action_restrict;         // 动作受限检测, 0为不受任何限制, 可选, 以增量形式增加
		public float move_speed;			// 移动速度

		// 接受道具显示问题的需求，目前是在准备阶段结束就显示在人物身上，由于音符没有准备动作所以在准备阶段就会导致音符提前一个阶段出现
		// 在这里根据情况隐藏道具的显示
		public bool need_tool;				// 是否需要道具
		public int ver;        			    // 资源/逻辑版本
		protected override void _Load (System.IO.BinaryReader reader)
		{
			// The base reads twelve values in all. Both derived overrides repeat these twelve in
			// the same relative order, with their own fields placed between them.
			this.action_restrict = reader.ReadInt32();
			this.action_type = (ActionType)((int)System.Enum.Parse (typeof(ActionType), reader.ReadString()));
			if(reader.ReadBoolean())
			{
				this.command = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.icon_path = reader.ReadString();
			}
			this.id = reader.ReadInt32();
			this.initiator_gender = (Gender)((int)System.Enum.Parse (typeof(Gender), reader.ReadString()));
			// move_speed is a four-byte float read with ReadSingle.
			this.move_speed = reader.ReadSingle();
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
			this.need_tool = reader.ReadBoolean();
			this.room_action_type = reader.ReadInt32();
			this.show_in_list = reader.ReadBoolean();
			this.ver = reader.ReadInt32();
		}
	}

	// 单人动作模板
	[System.Serializable]
	public class NonDanceActionSingleTemplate : BaseNonDanceActionTemplate
	{
		//准备动作状态
		public string prepare_action_boy;    // 准备动作 - 男 
		public string prepare_gfx_boy;       // 准备声音 - 男 
		public string stand_action_boy;      // 站立动作 - 男 
		public string stand_gfx_boy;         // 站立声音 - 男 
		public string move_action_boy;       // 移动动作 - 男 
		public string move_gfx_boy;          // 移动声音 - 男 
		public string end_action_boy;        // 结束动作 - 男 
        public string end_gfx_boy;           // 结束声音 - 男 

		//准备动作状态
		public string prepare_action_girl;   // 准备动作 - 女 
		public string prepare_gfx_girl;      // 准备声音 - 女 
		public string stand_action_girl;     // 站立动作 - 女 
		public string stand_gfx_girl;        // 站立声音 - 女 
		public string move_action_girl;      // 移动动作 - 女 
		public string move_gfx_girl;         // 移动声音 - 女 
		public string end_action_girl;       // 结束动作 - 女 
		public string end_gfx_girl;          // 结束声音 - 女 

		public string gfx_path;				// 声音路径
		public string prepare_face_expression;		// 准备动作表情
		public string end_face_expression;		// 结束动作表情

		/// <summary>
		/// The base's twelve values are read at their alphabetical positions among the boy/girl
		/// action and sound names. A new base field must also be read at its matching position here
		/// and in the two-person variant.
		/// </summary>
		protected override void _Load (System.IO.BinaryReader reader)
		{
			this.action_restrict = reader.ReadInt32();
			this.action_type = (ActionType)((int)System.Enum.Parse (typeof(ActionType), reader.ReadString()));
			if(reader.ReadBoolean())
			{
				this.command = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				// Every action, sound and expression name in this record is optional. When a flag
				// is false, for example a record stored without end_action_boy, that field stays
				// null on a new instance.
				this.end_action_boy = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.end_action_girl = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.end_face_expression = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.end_gfx_boy = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.end_gfx_girl = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.gfx_path = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.icon_path = reader.ReadString();
			}
			this.id = reader.ReadInt32();
			this.initiator_gender = (Gender)((int)System.Enum.Parse (typeof(Gender), reader.ReadString()));
			if(reader.ReadBoolean())
			{
				this.move_action_boy = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.move_action_girl = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.move_gfx_boy = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.move_gfx_girl = reader.ReadString();
			}
			// move_speed is inherited and comes after the four move_ strings, because "move_s"
			// sorts after "move_a" and "move_g".
			this.move_speed = reader.ReadSingle();
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
			this.need_tool = reader.ReadBoolean();
			if(reader.ReadBoolean())
			{
				this.prepare_action_boy = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.prepare_action_girl = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.prepare_face_expression = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.prepare_gfx_boy = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.prepare_gfx_girl = reader.ReadString();
			}
			// room_action_type and show_in_list sit between the prepare_ and stand_ names.
			this.room_action_type = reader.ReadInt32();
			this.show_in_list = reader.ReadBoolean();
			if(reader.ReadBoolean())
			{
				this.stand_action_boy = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.stand_action_girl = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.stand_gfx_boy = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.stand_gfx_girl = reader.ReadString();
			}
			this.ver = reader.ReadInt32();
		}
	}

	[System.Serializable]
	// 双人动作模板
	public class NonDanceActionInteractiveTemplate : BaseNonDanceActionTemplate
	{
		public Gender acceptor_gender; // 接受者性别,男或者女

		// 动作发源者
		public string prepare_action_initiator; // 准备动作
		public string prepare_gfx_initiator; // 准备声音
		public string stand_action_initiator; // 站立动作
		public string stand_gfx_initiator; // 站立声音
		public string move_action_initiator; // 移动动作
		public string move_gfx_initiator; // 移动声音
		public string end_action_initiator; // 动作停止
		public string end_gfx_initiator; // 停止声音

		// 动作接受者
		public string prepare_action_acceptor; // 准备动作
		public string stand_action_acceptor; // 站立动作
		public string move_action_acceptor; // 移动动作
		public string end_action_acceptor; // 停止动作

		public int popularity_add; // 单次执行动作增加的人气
		public BipRoationType bip_rotation; // 旋转策略信息，例如面对面，逆方向等，见metadata中BipRoationType
		public string gfx_path; // 声音路径

		public HornType hornType; // 号角类型
		public string hornSpriteName; // 号角特效名称


		protected override void _Load (System.IO.BinaryReader reader)
		{
			// acceptor_gender sorts before action_restrict, so this override starts with a
			// required Gender name rather than with the base's first field.
			this.acceptor_gender = (Gender)((int)System.Enum.Parse (typeof(Gender), reader.ReadString()));
			this.action_restrict = reader.ReadInt32();
			this.action_type = (ActionType)((int)System.Enum.Parse (typeof(ActionType), reader.ReadString()));
			// bip_rotation falls between action_type and command. It has no presence flag, so a
			// missing or unrecognised name makes Enum.Parse throw.
			this.bip_rotation = (BipRoationType)((int)System.Enum.Parse (typeof(BipRoationType), reader.ReadString()));
			if(reader.ReadBoolean())
			{
				this.command = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.end_action_acceptor = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.end_action_initiator = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.end_gfx_initiator = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.gfx_path = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.hornSpriteName = reader.ReadString();
			}
			// hornType is always read, even when hornSpriteName was flagged absent just before it.
			this.hornType = (HornType)((int)System.Enum.Parse (typeof(HornType), reader.ReadString()));
			if(reader.ReadBoolean())
			{
				this.icon_path = reader.ReadString();
			}
			this.id = reader.ReadInt32();
			this.initiator_gender = (Gender)((int)System.Enum.Parse (typeof(Gender), reader.ReadString()));
			if(reader.ReadBoolean())
			{
				this.move_action_acceptor = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.move_action_initiator = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.move_gfx_initiator = reader.ReadString();
			}
			this.move_speed = reader.ReadSingle();
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
			this.need_tool = reader.ReadBoolean();
			// popularity_add falls between need_tool and the prepare_ names in alphabetical order.
			this.popularity_add = reader.ReadInt32();
			if(reader.ReadBoolean())
			{
				this.prepare_action_acceptor = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.prepare_action_initiator = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.prepare_gfx_initiator = reader.ReadString();
			}
			// This record has no boy/girl split, so only three stand_ strings follow, and there is
			// no stand_gfx for the acceptor.
			this.room_action_type = reader.ReadInt32();
			this.show_in_list = reader.ReadBoolean();
			if(reader.ReadBoolean())
			{
				this.stand_action_acceptor = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.stand_action_initiator = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.stand_gfx_initiator = reader.ReadString();
			}
			this.ver = reader.ReadInt32();
		}
	}	
	
	// 动作受限模板, 用于在动作执行前进行特殊辨别, 如: 喝水动作要求角色必须处于手握杯子状态方可执行)
	[System.Serializable]
	public class NonDanceActionRestrictTemplate : Template
	{
		public RestrictType restrict_type; // 受限类型
		public string invalid_description; // 道具不符合要求时的描述信息
		public string valid_description; // 道具符合要求时的描述信息
		public int[] equip_id;

		public int ver; // 数据版本号

		protected override void _Load (System.IO.BinaryReader reader)
		{
			// equip_id uses the int-array layout. A true flag with a count of 0 gives an empty
			// array, while a false flag leaves the field null.
			if(reader.ReadBoolean())
			{
				this.equip_id = new int[reader.ReadInt32()];
				for (int i = 0; i < this.equip_id.Length; i++)
				{
					this.equip_id[i] = reader.ReadInt32();
				}
			}
			this.id = reader.ReadInt32();
			if(reader.ReadBoolean())
			{
				this.invalid_description = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
			// restrict_type is read after name and before valid_description, matching alphabetical
			// order.
			this.restrict_type = (RestrictType)((int)System.Enum.Parse (typeof(RestrictType), reader.ReadString()));
			if(reader.ReadBoolean())
			{
				this.valid_description = reader.ReadString();
			}
			this.ver = reader.ReadInt32();
		}
	}
	
	[System.Serializable]
	public class EffectTemplate : Template
	{
		public string boneName;		// 特效挂在的骨骼名称
		
		protected override void _Load (System.IO.BinaryReader reader)
		{
			// boneName sorts before id, so it is the first read in this record.
			if(reader.ReadBoolean())
			{
				this.boneName = reader.ReadString();
			}
			this.id = reader.ReadInt32();
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
		}
	}
	
	[System.Serializable]
	public class LogoTemplate : Template
	{
		public string url;
		
		protected override void _Load (System.IO.BinaryReader reader)
		{
			// In this record id sorts before name and url, so it is the first read.
			this.id = reader.ReadInt32();
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
			if(reader.ReadBoolean())
			{
				this.url = reader.ReadString();
			}
		}
	}
}
