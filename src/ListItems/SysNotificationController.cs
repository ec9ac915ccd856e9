/*
 * Shows short system notices. QueueMessage shows a notice at once when no current message is set
 * and queues it otherwise. ShowMessage records the time, posts the text to chat, and draws it when
 * the notification UI is fetched, but only if BindNotificationRoot has supplied a root.
 */
namespace ListItems {
	public class SysNotificationController : ControllerBase {
		private UISysNotificationRoot notificationRoot;
        private Metadata.SysNotifitionConfig config = Metadata.Config.Item<Metadata.SysNotifitionConfig>();

		public readonly System.Collections.Generic.Queue<string> pendingMessages = new System.Collections.Generic.Queue<string> ();

		private int displayCount;

		private float displayTime;

		private string currentMessage;

		public SysNotificationController (string name) : base(name)
		{
		}

		public override System.Collections.IEnumerator CreateRoutine ()
		{
			return global::DanceGame.DialogManager.Instance().EnsureUI (typeof(UISysNotificationRoot));
		}

		public int DisplayCount
		{
			get {
				return this.displayCount;
			}
			set {
				this.displayCount = value;
			}
		}

		public float DisplayTime
		{
			get {
				return this.displayTime;
			}
			private set {
				this.displayTime = value;
			}
		}

		public string CurrentMessage
		{
			get {
				return this.currentMessage;
			}
			set {
				this.currentMessage = value;
			}
		}

		public void ShowMessage (string message)
		{
			string msg = message;
			this.DisplayTime = UnityEngine.Time.time;
			// Set to 3 for each new notice.
			this.DisplayCount = 3;
			this.CurrentMessage = msg;
			global::ActivityControllers.ChatMessenger.AddSystemMessage (msg);
			// Chat gets the text even when no root is bound, because the root is checked only
			// inside this callback.
			global::DanceGame.DialogManager.Instance().GetUI (typeof(UISysNotificationRoot), delegate(UnityEngine.Component obj) {
				if (this.notificationRoot == null) {
					return;
				}
				this.notificationRoot.ShowNotification (msg);
			});
		}

		public void QueueMessage (string message)
		{
			// A null or empty CurrentMessage means nothing is showing.
			if (string.IsNullOrEmpty (this.CurrentMessage)) {
				this.ShowMessage (message);
			} else {
				this.pendingMessages.Enqueue (message);
			}
		}

		public void BindNotificationRoot (UISysNotificationRoot root)
		{
			this.notificationRoot = root;
			// Ready reflects whether a root is bound.
			if (this.notificationRoot == null) {
				this.Ready = false;
			} else {
				this.Ready = true;
			}
		}
	}

}
