/*
 * Shows modal message boxes through one static popup slot shared by all callers. Popup fills that
 * slot, then asks for the UIDlgMessageBox asynchronously. When the dialog is ready,
 * OnMessageBoxReady displays whatever the slot holds at that moment. Callers can attach OnOk,
 * OnConfirm or OnCancel to the returned PopupMessage after Popup returns, because the callbacks
 * are read only when IsReady or CancelCurrent runs. A popup raised before a box is bound is shown
 * later by ShowPending.
 */
using UnityEngine;
using System;
using System.Collections;
namespace ListItems {
	public class SysMessageController : ControllerBase {
		private UIDlgMessageBox messageBox;

		/// <summary>
		/// Registers the status and left-icon controllers, so they can be looked up once this
		/// controller exists.
		/// </summary>
		public SysMessageController (string name) : base(name)
		{
			UIControllerManager.AddUIController(new SysStatusController("UISysStatusController"));
			UIControllerManager.AddUIController(new ListItems.LeftMessageIconController("UILeftMessageIconController"));
			Debug.Log("New UISysMessageController!");
		}

		/// <summary>
		/// Tracks at most one popup. A newer Popup call replaces it, and this class then never runs
		/// the older popup's callbacks.
		/// </summary>
		private static PopupMessage activePopup = null;

		public override void Unsubscribe ()
		{
			base.Unsubscribe ();
			if (this.messageBox != null && this.messageBox.Root != null && this.messageBox.Root.gameObject != null) {
				UnityEngine.Object.DestroyImmediate (this.messageBox.Root.gameObject);
			}
		}

		public static IEnumerator StartRoutine () {
			SysMessageController controller = UIControllerProvider.GetSysMessage ();
			// The cast selects the inherited instance StartRoutine rather than this static method.
			return ((ControllerBase)controller).StartRoutine ();
		}

		public override IEnumerator CreateRoutine ()
		{
			// The left-icon routine finishes before any pending popup is shown.
			yield return Game.StartCoroutine(global::DanceGame.DialogManager.Instance().EnsureUI(typeof(UISysMessage1Root)));
			yield return Game.StartCoroutine(UIControllerManager.GetUIController<ListItems.LeftMessageIconController>("UILeftMessageIconController").StartRoutine());
			this.ShowPending ();
		}

		public void BindMessageBox (UIDlgMessageBox box)
		{
			this.messageBox = box;
			Debug.Log("SysMessage UISetted!");
			this.ShowPending ();
		}

		private void ShowPending ()
		{
			// Shows the stored popup again only when a box is bound and not already showing.
			if (SysMessageController.activePopup != null && (null != this.messageBox && !this.messageBox.IsShow ())) {
				this.ShowMessageBox (SysMessageController.activePopup.Text, SysMessageController.activePopup.Style, SysMessageController.activePopup.Context);
			} 
		}

		public static PopupMessage PopupById (int errorId)
		{
			return SysMessageController.Popup (global::ActivityControllers.ErrorMessages.Instance().GetErrorMessage (errorId), PopupMessage.MessageBoxStyle.Default, true);
		}

		public static PopupMessage Popup (string text)
		{
			return SysMessageController.Popup (text, PopupMessage.MessageBoxStyle.Default, string.Empty);
		}

		public static PopupMessage Popup (string text, PopupMessage.MessageBoxStyle style)
		{
			return SysMessageController.Popup (text, style, string.Empty);
		}

		public static PopupMessage Popup (string text, PopupMessage.MessageBoxStyle style, float delay)
		{
			return SysMessageController.Popup (text, style, string.Empty);
		}

		public static PopupMessage Popup (string text, PopupMessage.MessageBoxStyle style, bool urgent)
		{
			return SysMessageController.Popup (text, style, string.Empty);
		}

		/// <summary>
		/// Default and Prompt popups are set so that DismissIfCancellable leaves them open. The
		/// context passed on is null.
		/// </summary>
		public static PopupMessage Popup (string text, PopupMessage.MessageBoxStyle style, string extra)
		{
			Debug.Log("Popped a Message:" + text);
			SysMessageController.activePopup = new PopupMessage ();
			SysMessageController.activePopup.Text = text;
			SysMessageController.activePopup.Style = style;
			if (style == PopupMessage.MessageBoxStyle.Default || style == PopupMessage.MessageBoxStyle.Prompt) {
				SysMessageController.activePopup.CancelOnClose = false;
			}
			SysMessageController controller = UIControllerProvider.GetSysMessage ();
			controller.ShowMessageBox (text, style, null);
			return SysMessageController.activePopup;
		}

		public static void OnShowDialog (GameObject dialogObject)
		{
		}

		public static void OnHideDialog (GameObject dialogObject)
		{
		}

		private void ShowMessageBox (string text, ListItems.PopupMessage.MessageBoxStyle style, ListItems.MessageContext context)
		{
			if (context != null) {
				context.Popup = null;
			}
			// The text and style are not used here. OnMessageBoxReady reads them from activePopup
			// when the dialog is ready, so the latest Popup call before then is the one shown.
			global::DanceGame.DialogManager.Instance().GetUIAsync (typeof(UIDlgMessageBox), new System.Action<UnityEngine.Component>(this.OnMessageBoxReady), true);
		}

		public void IsReady ()
		{
			// The slot is cleared before the callbacks run, so a callback can open a new popup
			// without it being erased. OnOk runs before OnConfirm.
			PopupMessage popup = SysMessageController.activePopup;
			SysMessageController.activePopup = null;
			this.messageBox.Show (false);
			if (popup != null) {
				if (popup.OnOk != null) {
					popup.OnOk (popup.Context);
				}
				if (popup.OnConfirm != null) {
					popup.OnConfirm (popup.Context);
				}
			}
		}

		public void CancelCurrent ()
		{
			PopupMessage popup = SysMessageController.activePopup;
			SysMessageController.activePopup = null;
			if (null != this.messageBox) {
				this.messageBox.Show (false);
			}
			if (popup != null && popup.OnCancel != null) {
				popup.OnCancel (popup.Context);
			}
		}

		/// <summary>
		/// Cancels, and so runs OnCancel, only when the current popup lets closing count as a
		/// cancel.
		/// </summary>
		public void DismissIfCancellable ()
		{
			if (SysMessageController.activePopup != null && SysMessageController.activePopup.CancelOnClose) {
				this.CancelCurrent ();
			}
		}

		public bool HasPopup ()
		{
			return SysMessageController.activePopup != null;
		}

		public PopupMessage CurrentPopup()
		{
			return SysMessageController.activePopup;
		}

		private void OnMessageBoxReady (Component component)
		{
			Debug.Log ("Actually show messageBox");
			if (null != this.messageBox && SysMessageController.activePopup != null) {
				this.messageBox.ShowUp (SysMessageController.activePopup.Text, SysMessageController.activePopup.Style);
			}
		}

		public enum MessageVisibility {
			Hidden = 0,
			Visible = 1,
		}
	}
}
