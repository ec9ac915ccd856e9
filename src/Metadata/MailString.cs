/*
 * Holds the mail system's text strings, numeric limits and a list of system mail templates, all
 * filled from a BinaryReader. MailString._Load walks its fields in one fixed sequence,
 * alphabetical by field name, where each string is gated by a presence flag and each Int32 limit
 * is read bare. The configs array is read partway through that sequence. For each present slot, a
 * type name goes to SerializeObjectFactory.Create, and the resulting SystemMailConfig reads its
 * own body before MailString continues, so both share one stream position. Changing the order or
 * the kind of any field breaks compatibility with existing data.
 */
using System;
using System.IO;
using Metadata;
using UnityEngine;

namespace Metadata
{
	/// <summary>
	/// One system mail template. Its three strings are optional, while type is a bare Int32 read
	/// last.
	/// </summary>
	[Serializable]
	public class SystemMailConfig : SerializableMetadata
	{
		public int type;		// 系统邮件类型
		public string content;		// 内容
		public string title;		// 标题
		public string senderName;		// 发件人名称

		/// <summary>
		/// Reads content, senderName, title, then type. Because type has no flag, every template
		/// record ends with four bytes for it.
		/// </summary>
		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				this.content = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.senderName = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.title = reader.ReadString();
			}
			
			this.type = reader.ReadInt32();
		}
	}
	
	/// <summary>
	/// 邮件
	/// </summary>
	[Serializable]
	internal class MailString : Config {
		public string notifyNewItem;		// 提示你的邮箱里来了一封新邮件			
		public string notifySelfMailBoxFull;		// 己方邮箱存件达到上限通知
		public string notifyHasItemWhenDeleteOne;		// 删除邮件时提示邮件也有附件
		public string notifyHasItemWhenDeleteAll;		// 删除所有邮件时提示有部分邮件带有附件
		public string hintHoverInputPlayerName;		// 输入名字悬空提示
		public string hintHoverMail;		// 系统邮件悬空提示
		public string otherMailBoxFull;		// 邮箱已满
		public string mailBoxFull;		// 邮箱已满
		public string deleteAllRemind;		// 确认删除所有邮件？没有附件的信件将被永久删除，带有附件的信件将可以异步领取附件。
		public string sendRemind;		// 系统邮件发往玩家扣钱
		public string deleteRemind;	// 确认删除邮件询问
		public string deleteRemindAttach;	// 删除邮件时，如果邮件还带有附件则提示确认删除
		public string rewriteRemind;	// 另写一封
		public string notExistRecevier;	// 不存在收件人
		public string blankContent;	// 内容为空提示
		public string blankTitle;	// 主题不能为空
		public string readMailFaild;	// 读取邮件失败
		public string deleteMailFaild;	// 删除邮件失败
		public string giveGiftTitle_ItemBag;	// 背包_赠送礼物邮件标题
		public string giveGiftContent_ItemBag;	// 背包_赠送礼物邮件内容
		public string giveGiftTitle_Shop;		// 商城_赠送礼物邮件标题
		public string giveGiftContent_Shop;	// 商城_赠送礼物邮件内容
		public string giveGiftTitle_Rank;	// 排名_赠送礼物邮件标题
		public string giveGiftContent_Rank;	// 排名_赠送礼物邮件内容
		public string giveGiftTitle_IWeb;	// GM_赠送礼物邮件标题
		public string giveGiftContent_IWeb;	// GM_赠送礼物邮件内容
		public string breakUpTitle;	// 夫妻破局发送的邮件标题
		public string breakUpContent;	// 夫妻破局发送的邮件内容
		public string giveGiftSenderName_Rank;	// 发送礼物的人名字，拼音专用
		public string giveGiftSenderName_IWeb;	// IWeb发送礼物的人名字，拼音专用
		public string breakUpSenderName;	// 夫妻破局时发送邮件发送人的名字
		public string usingItem;		// 使用物品notice
		public string contentLengthLimit;		// 邮件正文字数超限提示
		public string titleLengthLimit;		// 邮件标题字数超限提示
		public string reply;		// 回复
		public string levelLimit;	// 等级限制提示
		public string noTitle;		// 没有标题显示
		public string sendMailSucceed;	// 发送邮件成功
		public string sendMailFaild;	// 发送邮件失败
		public string itemNotExist;	//道具不存在的提示
		public string getMailListFaild;	//获取邮件列表失败
		public string obtaine;	//提示获取奖励物品
		public string attach_obtained;	// 没有附件的邮件，读取邮件的时候
		public string modifyNameTitle;	// 改名卡修改父母和宝宝的名字， 邮到宝宝和父母的回信的标题
		public string modifyNameContent;	// 邮件改名通知
		public string modifyNameSenderName;	// 发送邮件的时候是系统管理员
		public string brushSpeakerItemTitle;	// 重置扩音器CD邮件标题
		public string brushSpeakerItemContent;	// 重置扩音器CD邮件内容
		public string modifyBabyNameTitle;
		public string modifyBabyNameContent;
		public string deleteBabyTitle;	// 破局宝宝丢失邮件标题
		public string deleteBabyContent;	// 破局宝宝丢失邮件内容
		/// <summary>
		/// maxTitleLength, maxContentLength and minLevelQuest have no presence flags in the stream,
		/// so _Load always overwrites them with whatever four bytes sit in their slots.
		/// </summary>
		public int maxTitleLength;	// 最大标题长度
		public int maxContentLength;	// 最大邮件内容长度
		public int minLevelQuest;	// 提示要求的最小等级
		public int numSystemMailCountMax;	// 系统邮件数量上限
		public int numSystemMailWarningCount;	//系统邮件警告阈值
		public int numUserMailCountMax;		// 玩家邮箱中可保存的玩家邮件
		public int numUserMailWarningCount;		// 玩家邮箱中可保存的玩家邮件警戒上限
		/// <summary>
		/// The only nested-object field. A null slot means its element flag was false, not that the
		/// factory failed.
		/// </summary>
		public SystemMailConfig[] configs;

		protected override void _Load(BinaryReader reader)
		{
			// A true flag is followed by a length-prefixed string. A false flag leaves the field
			// at its current value, which is null on a new instance.
			if (reader.ReadBoolean()) {
				this.attach_obtained = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.blankContent = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.blankTitle = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.breakUpContent = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.breakUpSenderName = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.breakUpTitle = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.brushSpeakerItemContent = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.brushSpeakerItemTitle = reader.ReadString();
			}
			
			// The template array sits between brushSpeakerItemTitle and contentLengthLimit in the
			// stream. All of its elements' bytes are consumed here before the next flag is read.
			if (reader.ReadBoolean()) {
				// A negative count makes the allocation throw OverflowException, while zero gives
				// an empty array.
				this.configs = new SystemMailConfig[reader.ReadInt32()];
				for (int i=0; i<this.configs.Length; ++i) {
					if (reader.ReadBoolean()) {
						// The cast throws InvalidCastException if the factory builds some other
						// type for the stored name.
						this.configs[i] = (SystemMailConfig)SerializeObjectFactory.Create(reader.ReadString());
						this.configs[i].Load(reader);
					}
				}
			}
			
			if (reader.ReadBoolean()) {
				this.contentLengthLimit = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.deleteAllRemind = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.deleteBabyContent = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.deleteBabyTitle = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.deleteMailFaild = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.deleteRemind = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.deleteRemindAttach = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.getMailListFaild = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.giveGiftContent_ItemBag = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.giveGiftContent_IWeb = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.giveGiftContent_Rank = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.giveGiftContent_Shop = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.giveGiftSenderName_IWeb = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.giveGiftSenderName_Rank = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.giveGiftTitle_ItemBag = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.giveGiftTitle_IWeb = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.giveGiftTitle_Rank = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.giveGiftTitle_Shop = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.hintHoverInputPlayerName = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.hintHoverMail = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.itemNotExist = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.levelLimit = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.mailBoxFull = reader.ReadString();
			}
			
			// Three bare limits follow mailBoxFull, with maxContentLength before maxTitleLength.
			// This follows alphabetical order rather than the declaration order above.
			this.maxContentLength = reader.ReadInt32();
			this.maxTitleLength = reader.ReadInt32();
			this.minLevelQuest = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				this.modifyBabyNameContent = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.modifyBabyNameTitle = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.modifyNameContent = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.modifyNameSenderName = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.modifyNameTitle = reader.ReadString();
			}
			
			// name is inherited from the base config and is read in its alphabetical slot like any
			// other flagged string.
			if (reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.notExistRecevier = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.notifyHasItemWhenDeleteAll = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.notifyHasItemWhenDeleteOne = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.notifyNewItem = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.notifySelfMailBoxFull = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.noTitle = reader.ReadString();
			}
			
			// Four more bare Int32 counts follow. For example, values 200, 180, 100 and 90 in the
			// stream fill the system maximum, system warning, user maximum and user warning
			// fields, in that order.
			this.numSystemMailCountMax = reader.ReadInt32();
			this.numSystemMailWarningCount = reader.ReadInt32();
			this.numUserMailCountMax = reader.ReadInt32();
			this.numUserMailWarningCount = reader.ReadInt32();
			// obtaine and the remaining strings close the record alphabetically, ending with
			// usingItem.
			if (reader.ReadBoolean()) {
				this.obtaine = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.otherMailBoxFull = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.readMailFaild = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.reply = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.rewriteRemind = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.sendMailFaild = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.sendMailSucceed = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.sendRemind = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.titleLengthLimit = reader.ReadString();
			}
			
			if (reader.ReadBoolean()) {
				this.usingItem = reader.ReadString();
			}
		}
	}
}
