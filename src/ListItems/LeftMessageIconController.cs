/*
 * Collects LeftMessage notices into ordered groups and shows them as buttons on a left-side icon
 * dialog. Messages come in through the static AddMessage, which finds the controller registered as
 * UILeftMessageIconController. Each type listed in buttonKinds maps to a button kind, and inside a
 * button one bucket holds the messages of each type. Every mapped type maps to ButtonType.Message,
 * so all notices share one button with up to three buckets. Pressing a button runs the handler for
 * its first bucket, then the button is re-sorted or dropped and the dialog is redrawn.
 */
namespace ListItems {
	public class LeftMessageIconController : ControllerBase {
		/// <summary>
		/// Holds the action run on a bucket of each type when its button is pressed. HandleButton
		/// clears a type that has no entry here.
		/// </summary>
		private System.Collections.Generic.Dictionary<Metadata.LeftMessageType, LeftMessageIconController.LeftMessageHandler> handlers;
		private UILeftMessageIconDlg dialog;
		/// <summary>
		/// InsertButton keeps this list in ascending Priority order, and the dialog receives the
		/// list as it stands.
		/// </summary>
		private System.Collections.Generic.List<LeftMessageIconController.LeftMessageButton> buttons;
		/// <summary>
		/// Only the types listed here can be added. A message of any other type, such as
		/// SysMessage, is ignored by AddMessageInternal.
		/// </summary>
		private System.Collections.Generic.Dictionary<Metadata.LeftMessageType, LeftMessageIconController.LeftMessageButton.ButtonType> buttonKinds;

		public LeftMessageIconController (string name) : base (name)
		{
			this.buttons = new System.Collections.Generic.List<ListItems.LeftMessageIconController.LeftMessageButton> ();
			this.buttonKinds = new System.Collections.Generic.Dictionary<Metadata.LeftMessageType, ListItems.LeftMessageIconController.LeftMessageButton.ButtonType> ();
			this.handlers = new System.Collections.Generic.Dictionary<Metadata.LeftMessageType, ListItems.LeftMessageIconController.LeftMessageHandler> ();
			this.buttonKinds.Add (Metadata.LeftMessageType.NewFriend, ListItems.LeftMessageIconController.LeftMessageButton.ButtonType.Message);
			this.buttonKinds.Add (Metadata.LeftMessageType.NewMail, ListItems.LeftMessageIconController.LeftMessageButton.ButtonType.Message);
			this.buttonKinds.Add (Metadata.LeftMessageType.NewClubMessage, ListItems.LeftMessageIconController.LeftMessageButton.ButtonType.Message);
			this.RegisterHandlers ();
		}

		private void RegisterHandlers ()
		{
			this.handlers.Add (Metadata.LeftMessageType.NewFriend, new ListItems.LeftMessageIconController.LeftMessageHandler (this.HandleFriendMessage));
			this.handlers.Add (Metadata.LeftMessageType.NewMail, new ListItems.LeftMessageIconController.LeftMessageHandler (this.HandleMailMessage));
			this.handlers.Add (Metadata.LeftMessageType.SysMessage, new ListItems.LeftMessageIconController.LeftMessageHandler (this.HandleSysMessage));
			this.handlers.Add (Metadata.LeftMessageType.NewClubMessage, new ListItems.LeftMessageIconController.LeftMessageHandler (this.HandleClubMessage));
		}

		/// <summary>
		/// One press clears every friend notice at once, then opens the social panel if that
		/// controller is registered. Mail works the same way.
		/// </summary>
		private void HandleFriendMessage (ListItems.LeftMessageIconController.LeftMessageBucket bucket)
		{
			bucket.Messages.Clear ();
			ListItems.SocialController social = UIControllerManager.GetUIController<ListItems.SocialController> ("UISocialController");
			if (social != null) {
				social.OpenSocial (true);
			}
		}

		private void HandleMailMessage (ListItems.LeftMessageIconController.LeftMessageBucket bucket)
		{
			bucket.Messages.Clear ();
			global::ActivityControllers.MailController mail = UIControllerManager.GetUIController<global::ActivityControllers.MailController> ("UIMailController");
			if (mail != null) {
				mail.SetMailVisible (true);
			}
		}

		/// <summary>
		/// Handles only the first club message per press, so a bucket of three club notices takes
		/// three presses. Each case reads a format string from the player string table. When that
		/// string is null no popup appears, but the message is still removed.
		/// </summary>
		private void HandleClubMessage (ListItems.LeftMessageIconController.LeftMessageBucket bucket)
		{
			if (bucket.Messages.Count > 0) {
				global::ListItems.LeftMessage.ClubMessage2 club = bucket.Messages [0] as global::ListItems.LeftMessage.ClubMessage2;
				if (club != null) {
					switch (club.ClubEventType) {
					// The hint is formatted with the club name as {0}, and confirming opens the
					// club main view.
					case LeftMessage.ClubMessage2.Type.ClubJoin:
						string joinHint = global::Activities.PlayerIdMapper.GetInstance().GetStrings().agreeApplyHint;
						if (joinHint != null) {
							PopupMessage t111 = SysMessageController.Popup (string.Format (joinHint, club.ClubName), ListItems.PopupMessage.MessageBoxStyle.Default);
							t111.OnConfirm = OpenClubMain;
						}
						bucket.Messages.RemoveAt (0);
						break;
					case LeftMessage.ClubMessage2.Type.AgreeInvite:
						string agreeHint = global::Activities.PlayerIdMapper.GetInstance().GetStrings().joinSuccessHint2;
						if (agreeHint != null) {
							PopupMessage t1 = SysMessageController.Popup (string.Format (agreeHint, club.ClubName), ListItems.PopupMessage.MessageBoxStyle.Default);
							t1.OnConfirm = OpenClubMainAfterJoin;
						}
						bucket.Messages.RemoveAt (0);
						break;
					// When InviterName is null or empty, the no-inviter template is used and gets
					// only the club name. Otherwise the template gets the inviter first, then the
					// club name.
					case LeftMessage.ClubMessage2.Type.Invite:
						string hint = global::Activities.PlayerIdMapper.GetInstance().GetStrings().inviteNotifyMsg;
						if (string.IsNullOrEmpty(club.InviterName)) {
							hint = global::Activities.PlayerIdMapper.GetInstance().GetStrings().inviteNotifyMsgNoInviter;
						}
						if (hint != null) {
							if (string.IsNullOrEmpty(club.InviterName)) {
								hint = string.Format(hint, club.ClubName);
							} else {
								hint = string.Format(hint, club.InviterName, club.ClubName);
							}
							var msgBox = ListItems.SysMessageController.Popup(hint, ListItems.PopupMessage.MessageBoxStyle.Confirm);
							// Confirm and cancel both send the club id to the server, each with a
							// different code. The closures capture club, so the id is read when
							// the player answers.
							msgBox.OnConfirm = delegate (ListItems.MessageContext userdata) {
								global::DanceGame.RequestSender.SendFactionApplyDefault(club.ClubId, 3);
                                global::Activities.PlayerIdMapper.GetInstance().SetAutoJoin(true);
							};
							msgBox.OnCancel = delegate (ListItems.MessageContext userdata) {
								global::DanceGame.RequestSender.SendFactionApplyDefault(club.ClubId, 1);
							};
						}
						bucket.Messages.RemoveAt (0);
						break;
					// Only confirm sends a request here, and there is no cancel action.
					case LeftMessage.ClubMessage2.Type.Recommend:
						string recHint = global::Activities.PlayerIdMapper.GetInstance().GetStrings().recommendNotifyMsg;
						if (recHint != null) {
							recHint = string.Format(recHint, club.InviterName, club.ClubName);
							PopupMessage t = SysMessageController.Popup(recHint, ListItems.PopupMessage.MessageBoxStyle.Confirm);
							t.OnConfirm = delegate(ListItems.MessageContext userdata) {
								global::DanceGame.RequestSender.SendFactionApplyDefault(club.ClubId, 2);
							};
						}
						bucket.Messages.RemoveAt (0);
						break;
					// Unlike the other cases, the message is not removed. The bucket and button
					// therefore stay, and a later press shows the same prompt again.
					case LeftMessage.ClubMessage2.Type.Apply:
						string applyHint = global::Activities.PlayerIdMapper.GetInstance().GetStrings().newApplyHint;
						if (applyHint != null) {
							PopupMessage t = SysMessageController.Popup(applyHint, ListItems.PopupMessage.MessageBoxStyle.Confirm);
							t.OnConfirm = OpenClubApplyManage;
						}
						break;
					default:
						break;
					}
				}
			}
		}

		private void HandleSysMessage (ListItems.LeftMessageIconController.LeftMessageBucket bucket)
		{
			bucket.Messages.Clear ();
		}

		/// <summary>
		/// The button must have at least one bucket, or Buckets[0] throws. Buckets are kept in
		/// descending order, so the first one has the highest priority. After the handler runs, the
		/// button is taken out and, if any buckets remain, put back at the position its new
		/// priority gives it.
		/// </summary>
		private void HandleButton (ListItems.LeftMessageIconController.LeftMessageButton button)
		{
			ListItems.LeftMessageIconController.LeftMessageBucket bucket = button.Buckets [0];
			ListItems.LeftMessageIconController.LeftMessageHandler handler;
			if (! this.handlers.TryGetValue (bucket.MessageType, out handler)) {
				handler = null;
			}
			if (handler != null) {
				handler (bucket);
			} else {
				bucket.Messages.Clear ();
			}
			// Club handlers remove one message at a time, so the bucket is kept while any messages
			// remain.
			if (bucket.Messages.Count == 0) {
				button.Buckets.Remove (bucket);
			}
			this.buttons.Remove (button);
			if (button.Buckets.Count != 0) {
				this.InsertButton (button);
			}
			this.RefreshDialog();
		}

		public override System.Collections.IEnumerator CreateRoutine ()
		{
			// The icon dialog stays hidden in PlayRoom and GangUp worlds, but the list is
			// refreshed in every world. The method returns null, so the routine has no steps.
			if (global::Gameplay.WorldBase.Current().WorldType() != Metadata.WorldType.PlayRoom && global::Gameplay.WorldBase.Current().WorldType() != Metadata.WorldType.GangUp)
			{
				this.dialog.Show(true);
			}
			this.RefreshDialog ();
			return null;
		}

		/// <summary>
		/// Does nothing if the controller is not registered. SysMessageController's constructor
		/// registers it.
		/// </summary>
		public static void AddMessage (ListItems.LeftMessage message)
		{
			global::ListItems.LeftMessageIconController controller = UIControllerManager.GetUIController<global::ListItems.LeftMessageIconController> ("UILeftMessageIconController");
			if (controller != null) {
				controller.AddMessageInternal (message);
			}
		}

		public static void RemoveMessage (ListItems.LeftMessage message)
		{
			global::ListItems.LeftMessageIconController controller = UIControllerManager.GetUIController<global::ListItems.LeftMessageIconController> ("UILeftMessageIconController");
			if (controller != null) {
				controller.RemoveMessageInternal (message, true);
			}
		}

		public static void RemoveMessages (ListItems.LeftMessageIconController.LeftMessageFilter filter)
		{
			global::ListItems.LeftMessageIconController controller = UIControllerManager.GetUIController<global::ListItems.LeftMessageIconController> ("UILeftMessageIconController");
			if (controller != null) {
				controller.RemoveMessagesInternal (filter, true);
			}
		}

		/// <summary>
		/// Matches are gathered first and removed afterwards, because removing from the lists
		/// inside the foreach loops would break their enumerators. A null filter matches every
		/// message. Each removal skips its own refresh, one refresh runs at the end, and the
		/// removed messages are returned.
		/// </summary>
		private System.Collections.Generic.List<ListItems.LeftMessage> RemoveMessagesInternal (ListItems.LeftMessageIconController.LeftMessageFilter filter, bool refresh)
		{
			System.Collections.Generic.List<ListItems.LeftMessage> matches = new System.Collections.Generic.List<ListItems.LeftMessage> ();
			foreach (ListItems.LeftMessageIconController.LeftMessageButton button in this.buttons) {
				foreach (ListItems.LeftMessageIconController.LeftMessageBucket bucket in button.Buckets) {
					foreach (ListItems.LeftMessage message in bucket.Messages) {
						if (filter == null || filter (message)) {
							matches.Add (message);
						}
					}
				}
			}
			foreach (ListItems.LeftMessage match in matches) {
				this.RemoveMessageInternal (match, false);
			}
			if (refresh) {
				this.RefreshDialog ();
			}
			return matches;
		}

		/// <summary>
		/// TryGetValue overwrites the initial kind, and a type with no mapping does nothing. Only
		/// the first button of that kind is searched. That covers every message, because
		/// AddMessageInternal creates at most one button per kind.
		/// </summary>
		private void RemoveMessageInternal (ListItems.LeftMessage message, bool refresh)
		{
			ListItems.LeftMessageIconController.LeftMessageButton.ButtonType kind = ListItems.LeftMessageIconController.LeftMessageButton.ButtonType.Message;
			if (this.buttonKinds.TryGetValue (message.MessageType, out kind)) {
				ListItems.LeftMessageIconController.LeftMessageButton found = null;
				foreach (ListItems.LeftMessageIconController.LeftMessageButton button in this.buttons) {
					if (button.Kind == kind) {
						found = button;
						break;
					}
				}
				if (found != null) {
					found.RemoveMessage (message);
					// Removing and reinserting re-sorts the button, since its priority may have
					// changed. A button with no buckets left is dropped.
					this.buttons.Remove (found);
					if (found.Buckets.Count != 0) {
						this.InsertButton (found);
					}
					if (refresh) {
						this.RefreshDialog ();
					}
				}
			}
		}

		/// <summary>
		/// An existing button is taken out before the message is added, so InsertButton can place
		/// it again by the priority the new message may raise. If there is none, a new button of
		/// that kind is made.
		/// </summary>
		private void AddMessageInternal (ListItems.LeftMessage message)
		{
			ListItems.LeftMessageIconController.LeftMessageButton.ButtonType kind = ListItems.LeftMessageIconController.LeftMessageButton.ButtonType.Message;
			if (this.buttonKinds.TryGetValue (message.MessageType, out kind)) {
				ListItems.LeftMessageIconController.LeftMessageButton found = null;
				foreach (ListItems.LeftMessageIconController.LeftMessageButton button in this.buttons) {
					if (button.Kind == kind) {
						found = button;
						break;
					}
				}
				if (found != null) {
					this.buttons.Remove (found);
				} else {
					found = new ListItems.LeftMessageIconController.LeftMessageButton ();
					found.Kind = kind;
				}
				found.AddMessage (message);
				this.InsertButton (found);
				this.RefreshDialog ();
			}
		}

		/// <summary>
		/// Inserts before the first button with a strictly greater priority, which keeps ascending
		/// order and puts the newcomer after equal ones. For example, priorities [1, 1, 3] plus a
		/// new button of priority 1 gives index 2. The Remove call first keeps the button from
		/// appearing twice.
		/// </summary>
		private void InsertButton (ListItems.LeftMessageIconController.LeftMessageButton button)
		{
			this.buttons.Remove (button);
			int index = 0;
			for (; index < this.buttons.Count; index ++) {
				if (button.Priority < this.buttons [index].Priority) {
					break;
				}
			}
			this.buttons.Insert (index, button);
		}

		/// <summary>
		/// Stores the dialog that later refreshes redraw and draws the current buttons right away,
		/// so messages added before binding appear.
		/// </summary>
		public void BindDialog (UILeftMessageIconDlg iconDialog)
		{
			this.dialog = iconDialog;
			this.dialog.RecieveBackButtonMessage = false;
			if (global::Gameplay.WorldBase.Current().WorldType() != Metadata.WorldType.PlayRoom && global::Gameplay.WorldBase.Current().WorldType() != Metadata.WorldType.GangUp)
			{
				this.dialog.Show(true);
			}
			this.dialog.DisplayButton (this.buttons);
		}

		public void ProcessButtonEntry (ListItems.LeftMessageIconController.LeftMessageButton button)
		{
			this.HandleButton (button);
		}

		private void RefreshDialog ()
		{
			// The component passed back is not used. OnDialogReady draws into the dialog stored by
			// BindDialog.
			global::DanceGame.DialogManager.Instance().GetUI (typeof(UILeftMessageIconDlg), new System.Action<UnityEngine.Component>(this.OnDialogReady));
		}

		private bool HasDialog ()
		{
			if (null == this.dialog)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// True only when the controller is registered and a dialog has been bound.
		/// </summary>
		public static bool IsActive ()
		{
			global::ListItems.LeftMessageIconController controller = UIControllerManager.GetUIController<global::ListItems.LeftMessageIconController> ("UILeftMessageIconController");
			if (controller != null && controller.HasDialog ()) {
				return true;
			}
			return false;
		}

		private static void OpenClubMain (ListItems.MessageContext context)
		{
			global::ActivityControllers.ClubController club = UIControllerManager.GetUIController<global::ActivityControllers.ClubController> ("UIClubMainController");
			club.ToggleMain (true);
		}

		private static void OpenClubMainAfterJoin (ListItems.MessageContext context)
		{
			global::ActivityControllers.ClubController club = UIControllerManager.GetUIController<global::ActivityControllers.ClubController> ("UIClubMainController");
			club.ToggleMain (true);
		}

		private static void OpenClubApplyManage (ListItems.MessageContext context)
		{
			global::ActivityControllers.ClubController club = UIControllerManager.GetUIController<global::ActivityControllers.ClubController> ("UIClubMainController");
			club.ToggleApplyManage (true);
		}

		/// <summary>
		/// If no dialog is bound yet the redraw is skipped, and BindDialog draws the list later.
		/// </summary>
		private void OnDialogReady (UnityEngine.Component component)
		{
			if (this.dialog != null)
				this.dialog.DisplayButton (this.buttons);
		}

		/// <summary>
		/// A handler removes the messages it used from the bucket, and HandleButton then drops the
		/// bucket if it is empty.
		/// </summary>
		private delegate void LeftMessageHandler (ListItems.LeftMessageIconController.LeftMessageBucket bucket);

		/// <summary>
		/// Returns true for each message that RemoveMessages should take out.
		/// </summary>
		public delegate bool LeftMessageFilter (ListItems.LeftMessage message);

		public class LeftMessageBucket {
			public Metadata.LeftMessageType MessageType;
			public System.Collections.Generic.List<ListItems.LeftMessage> Messages = new System.Collections.Generic.List<ListItems.LeftMessage>();

			/// <summary>
			/// Gives the first message's priority, which is the highest because Messages is kept in
			/// descending order. An empty bucket gives 0.
			/// </summary>
			public int Priority
			{
				get {
					if (this.Messages.Count == 0) {
						return 0;
					}
					return this.Messages [0].Priority;
				}
			}

			/// <summary>
			/// Ignores messages of another type and any message that an existing one reports as a
			/// duplicate. Otherwise inserts before the first message of equal or lower priority, so
			/// the order is descending and a newcomer goes ahead of equal ones. For example,
			/// priorities [3, 1] plus a new 1 gives index 1, so the list becomes [3, new 1, old 1].
			/// </summary>
			public void AddMessage (ListItems.LeftMessage message)
			{
				if (message.MessageType != this.MessageType) {
					return;
				}
				int index = 0;
				for (; index < this.Messages.Count; index ++) {
					if (this.Messages [index].IsDuplicateOf (message)) {
						return;
					}
				}
				index = 0;
				for (; index < this.Messages.Count; index ++) {
					if (this.Messages [index].Priority <= message.Priority) {
						break;
					}
				}
				this.Messages.Insert (index, message);
			}

			public void RemoveMessage (ListItems.LeftMessage message)
			{
				this.Messages.Remove (message);
			}

		}
		public class LeftMessageButton {
			public LeftMessageIconController.LeftMessageButton.ButtonType Kind;
			public System.Collections.Generic.List<ListItems.LeftMessageIconController.LeftMessageBucket> Buckets = new System.Collections.Generic.List<ListItems.LeftMessageIconController.LeftMessageBucket>();

			public int Priority
			{
				get {
					if (this.Buckets.Count == 0) {
						return 0;
					}
					return this.Buckets [0].Priority;
				}
			}

			/// <summary>
			/// Counts buckets, not messages.
			/// </summary>
			public int Count
			{
				get {
					if (this.Buckets == null) {
						return 0;
					}
					return this.Buckets.Count;
				}
			}

			/// <summary>
			/// The bucket matching the message type is taken out, given the message, and put back
			/// before the first bucket of equal or lower priority, since the message can raise its
			/// priority. A type without a bucket gets a new one.
			/// </summary>
			public void AddMessage (ListItems.LeftMessage message)
			{
				ListItems.LeftMessageIconController.LeftMessageBucket bucket = null;
				for (int i = 0; i < this.Buckets.Count; i ++) {
					if (this.Buckets [i].MessageType == message.MessageType) {
						bucket = this.Buckets [i];
						this.Buckets.Remove (bucket);
					}
				}
				if (bucket == null) {
					bucket = new ListItems.LeftMessageIconController.LeftMessageBucket ();
					bucket.MessageType = message.MessageType;
					bucket.Messages = new System.Collections.Generic.List<ListItems.LeftMessage> ();
				}
				bucket.AddMessage (message);
				int index = 0;
				for (; index < this.Buckets.Count; index ++) {
					if (this.Buckets [index].Priority <= bucket.Priority) {
						break;
					}
				}
				this.Buckets.Insert (index, bucket);
			}

			public void RemoveMessage (ListItems.LeftMessage message)
			{
				// Only the first bucket of the message's type is touched. A bucket left empty is
				// dropped, and one whose top priority changed is moved to keep descending order.
				for (int i = 0; i < this.Buckets.Count; i ++) {
					if (this.Buckets [i].MessageType == message.MessageType) {
						int oldPriority = this.Buckets [i].Priority;
						this.Buckets [i].RemoveMessage (message);
						if (this.Buckets [i].Messages.Count == 0) {
							this.Buckets.RemoveAt (i);
						} else if (oldPriority != this.Buckets [i].Priority) {
							ListItems.LeftMessageIconController.LeftMessageBucket bucket = this.Buckets [i];
							this.Buckets.RemoveAt (i);
							int index = 0;
							for (; index < this.Buckets.Count; index ++) {
								if (this.Buckets [index].Priority <= bucket.Priority) {
									break;
								}
							}
							this.Buckets.Insert (index, bucket);
						}
						return;
					}
				}
			}

			public enum ButtonType {
				Message = 0,
			}
		}
	}
}
