/*
 * Holds the state of one modal prompt: its text, style, button labels, timing flags and a set of
 * callbacks. Each button handler runs its matching callback with Context if one is set, then
 * raises OnDismiss. Closing raises only OnClose. Setting Context links the context back to this
 * popup. SysMessageController.Popup creates these objects, and callers assign callbacks on the one
 * it returns.
 */
namespace ListItems {
	/// <summary>
	/// Carries the text, style and callbacks of one modal prompt; the box view shows it and calls
	/// these handlers.
	/// </summary>
	public class PopupMessage {
		/// <summary>
		/// Each callback receives Context, which stays null unless assigned.
		/// </summary>
		public MessageCallback OnConfirm;

		public MessageCallback OnOk;

		public MessageCallback OnCancel;

		public MessageCallback OnExtra;

		public MessageCallback OnClose;

		public MessageCallback OnDismiss;

		public static readonly float DefaultDelay = 2f;

		public static readonly string ModelPanelName = "ModelPanel";

		/// <summary>
		/// When true, DismissIfCancellable cancels the popup and runs OnCancel. Popup sets it false
		/// for Default and Prompt styles.
		/// </summary>
		public bool CancelOnClose = true;

		private MessageContext context;

		/// <summary>
		/// Only stored here; nothing in this class reads or changes it except through IsHandled.
		/// </summary>
		private bool isHandled;

		private MessageBoxStyle style;

		private string text;

		private string title;

		private string confirmText;

		private string cancelText;

		private string extraText;

		private float delay;

		private bool isAutoClose;

		public bool IsHandled
		{
			get {
				return this.isHandled;
			}
			set {
				this.isHandled = value;
			}
		}

		public MessageContext Context
		{
			get {
				return this.context;
			}
			set {
				this.context = value;
				// A null context is stored with no back-link. SysMessageController.ShowMessageBox
				// sets a passed context's Popup to null.
				if (this.context != null) {
					this.context.Popup = this;
				}
			}
		}

		public ListItems.PopupMessage.MessageBoxStyle Style
		{
			get {
				return this.style;
			}
			set {
				this.style = value;
			}
		}

		public string Text
		{
			get {
				return this.text;
			}
			set {
				this.text = value;
			}
		}

		public string Title
		{
			get {
				return this.title;
			}
			set {
				this.title = value;
			}
		}

		public string ConfirmText
		{
			get {
				return this.confirmText;
			}
			set {
				this.confirmText = value;
			}
		}

		public string CancelText
		{
			get {
				return this.cancelText;
			}
			set {
				this.cancelText = value;
			}
		}

		public string ExtraText
		{
			get {
				return this.extraText;
			}
			set {
				this.extraText = value;
			}
		}

		/// <summary>
		/// Delay is a getter and setter method pair rather than a property, and reads 0 until set.
		/// </summary>
		public float Delay()
		{
			return this.delay;
		}

		public void Delay(float value)
		{
			this.delay = value;
		}

		public bool IsAutoClose
		{
			get {
				return this.isAutoClose;
			}
			set {
				this.isAutoClose = value;
			}
		}

		/// <summary>
		/// Always reads false; values written to it are discarded.
		/// </summary>
		public bool IsPersistent
		{
			get {
				return false;
			}
			set {
			}
		}

		private void OnConfirmClicked (UnityEngine.GameObject sender)
		{
			if (this.OnConfirm != null) {
				this.OnConfirm (this.Context);
			}
			// OnDismiss runs after the button callback even when that callback is null, so it
			// fires on every button click.
			this.NotifyDismiss ();
		}

		private void OnOkClicked (UnityEngine.GameObject sender)
		{
			if (this.OnOk != null) {
				this.OnOk (this.Context);
			}
			this.NotifyDismiss ();
		}

		private void OnCancelClicked (UnityEngine.GameObject sender)
		{
			if (this.OnCancel != null) {
				this.OnCancel (this.Context);
			}
			this.NotifyDismiss ();
		}

		private void OnExtraClicked (UnityEngine.GameObject sender)
		{
			if (this.OnExtra != null) {
				this.OnExtra (this.Context);
			}
			this.NotifyDismiss ();
		}

		/// <summary>
		/// Closing runs only OnClose; unlike the button handlers it does not raise OnDismiss.
		/// </summary>
		private void OnCloseClicked (UnityEngine.GameObject sender)
		{
			if (this.OnClose != null) {
				this.OnClose (this.Context);
			}
		}

		private void NotifyDismiss ()
		{
			if (this.OnDismiss != null) {
				this.OnDismiss (this.Context);
			}
		}

		/// <summary>
		/// Reset leaves all fields and callbacks unchanged.
		/// </summary>
		public void Reset ()
		{
		}

		public enum MessageBoxStyle {
			Default = 0,
			Confirm = 1,
			Prompt = 2,
			Notice = 3,
		}

		public enum MessageDisplayMode {
			Normal = 0,
			Urgent = 1,
		}

		public delegate void MessageCallback (ListItems.MessageContext context);
	}
}
