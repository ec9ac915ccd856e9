/*
 * Models the notices for the left-side icon list. Each notice has a fixed message type and a
 * priority that orders it, and the nested subclasses set the type. Club notices also carry club
 * details and their own duplicate test.
 */
namespace ListItems {
	public class LeftMessage {
		private Metadata.LeftMessageType messageType;
		/// <summary>
		/// Higher values sort earlier within a bucket, and every instance starts at 1.
		/// </summary>
		public int Priority = 1;

		public LeftMessage (Metadata.LeftMessageType type)
		{
			this.MessageType = type;
		}

		public Metadata.LeftMessageType MessageType
		{
			get {
				return this.messageType;
			}
			private set {
				this.messageType = value;
			}
		}

		/// <summary>
		/// By default only the same object counts as a duplicate, so two separate notices of one
		/// type are both kept.
		/// </summary>
		public virtual bool IsDuplicateOf (ListItems.LeftMessage other)
		{
			return other == this;
		}

		public class MailMessage : ListItems.LeftMessage {
			public MailMessage () : base(Metadata.LeftMessageType.NewMail)
			{
			}
		}
		public class FriendMessage : ListItems.LeftMessage {
			public FriendMessage () : base(Metadata.LeftMessageType.NewFriend)
			{
			}
		}
		public class SysMessage : ListItems.LeftMessage {
			public SysMessage () : base(Metadata.LeftMessageType.SysMessage)
			{
			}
		}
		public class ClubMessage2 : ListItems.LeftMessage {
			public long ClubId;
			public string ClubName;
			public string InviterName;
			public ListItems.LeftMessage.ClubMessage2.Type ClubEventType;
			public Metadata.Gender Gender;

			public ClubMessage2 () : base(Metadata.LeftMessageType.NewClubMessage)
			{
			}

			/// <summary>
			/// Two club notices match when both ClubId and ClubEventType are equal. A second invite
			/// from the same club is dropped, while an invite and an apply from that club are both
			/// kept.
			/// </summary>
			public override bool IsDuplicateOf (ListItems.LeftMessage other)
			{
				ListItems.LeftMessage.ClubMessage2 club = other as ListItems.LeftMessage.ClubMessage2;
				if (club == null) {
					return false;
				}
				return this.ClubId == club.ClubId && this.ClubEventType == club.ClubEventType;
			}

			public enum Type {
				Invite = 0,
				ClubJoin = 1,
				AgreeInvite = 2,
				Recommend = 3,
				Apply = 4,
			}
		}
	}

}
