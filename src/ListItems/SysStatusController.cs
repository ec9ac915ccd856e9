/*
 * Tracks one system status and shows its hint text on the bound status root. It also offers
 * confirm popups for GoOnline and ReLogin. SetStatus finds the controller registered as
 * UISysStatusController. ChangeStatus waits for the UISysMessage1Root dialog before it stores the
 * new status, logs out on ReLogin, and refreshes the hint.
 */
using UnityEngine;
namespace ListItems {
	public class SysStatusController : ControllerBase {
		private UISysMessage1Root statusRoot;

		private SysStatusController.SysStatus status = SysStatusController.SysStatus.None;

		public SysStatusController (string name) : base(name)
		{
		}

		/// <summary>
		/// Only GoOnline and ReLogin raise a popup. OnOk is attached after Popup returns, before
		/// the user can answer, and confirming ReLogin restarts login.
		/// </summary>
		public void StartRoutine ()
		{
			Metadata.SystemStatusString strings = Metadata.Config.Item<Metadata.SystemStatusString> ();
			switch (this.status) {
			case SysStatusController.SysStatus.GoOnline:
				SysMessageController.Popup (strings.hint_ask_go_online, ListItems.PopupMessage.MessageBoxStyle.Confirm).OnOk = OnGoOnlineConfirmed;
				break;
			case SysStatusController.SysStatus.ReLogin:
				SysMessageController.Popup (strings.hint_ask_relogin, ListItems.PopupMessage.MessageBoxStyle.Confirm).OnOk = OnReloginConfirmed;
				break;
			}
		}

		public void BindStatusRoot (UISysMessage1Root root)
		{
			this.statusRoot = root;
			if (this.statusRoot == null) {
				this.Ready = false;
			} else {
				this.Ready = true;
			}
			this.UpdateStatusHint ();
		}

		public static void SetStatus (ListItems.SysStatusController.SysStatus newStatus)
		{
			SysStatusController controller = UIControllerManager.GetUIController<ListItems.SysStatusController> ("UISysStatusController");
			if (controller != null) {
				controller.ChangeStatus (newStatus);
			}
		}

		public void ChangeStatus (ListItems.SysStatusController.SysStatus newStatus)
		{
			SysStatusController.SysStatus stat = newStatus;
			// The status is stored inside the UI callback. Until that runs, CurrentStatus still
			// reports the old value, and a repeated call compares against it.
			if (stat != this.status) {
				global::DanceGame.DialogManager.Instance().GetUI (typeof(UISysMessage1Root), delegate(UnityEngine.Component obj) {
					status = stat;
					if (stat == ListItems.SysStatusController.SysStatus.ReLogin) {
						global::Gameplay.NetworkSession.Instance().Logout ();
					}
					UpdateStatusHint ();
				});
			}
		}

		private void UpdateStatusHint ()
		{
			string text = string.Empty;
			Metadata.SystemStatusString strings = Metadata.Config.Item<Metadata.SystemStatusString> ();
			// The enum's integer value indexes status_hints, so Maintenance (3) needs at least
			// four entries. Without a matching entry the enum name is shown, except for None,
			// which gives an empty hint.
			if (strings != null && strings.status_hints != null && (int)this.status < strings.status_hints.Length) {
				text = strings.status_hints [(int)this.status];
			} else if (this.status != ListItems.SysStatusController.SysStatus.None) {
				text = this.status.ToString ();
			}
			// The hint is skipped when no root is bound, no world exists, or the world is GangUp.
			if (this.statusRoot != null && global::Gameplay.WorldBase.Current() != null && global::Gameplay.WorldBase.Current().WorldType() != Metadata.WorldType.GangUp) {
                this.statusRoot.SetSystemStatusHint(text);
			}
				
		}

		public void IsReady ()
		{
			if (this.statusRoot != null) {
				this.statusRoot.ShowFirstRechargeDlg ();
			}
		}

		/// <summary>
		/// Returns None when the controller is not registered.
		/// </summary>
		public static SysStatusController.SysStatus CurrentStatus
		{
			get {
				SysStatusController controller = UIControllerManager.GetUIController<ListItems.SysStatusController> ("UISysStatusController");
				if (controller == null) {
					return ListItems.SysStatusController.SysStatus.None;
				}
				return controller.status;
			}
		}

		private static void OnGoOnlineConfirmed (ListItems.MessageContext context)
		{
		}

		private static void OnReloginConfirmed (ListItems.MessageContext context)
		{
			global::ActivityControllers.LoginController.StartLoginCoroutine ();
		}

		public enum SysStatus {
			ReLogin = 0,
			GoOnline = 1,
			Kicked = 2,
			Maintenance = 3,
			None = 4,
		}
	}

}
