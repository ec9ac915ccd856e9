/*
 * Forwards online schedule events to the liveness panel. The constructor registers four handlers
 * and Unsubscribe removes the same four; each handler refreshes the panel only after SetRoot has
 * supplied it. Name loads the panel and then shows the liveness view.
 */
using UnityEngine;
namespace ActivityControllers
{
	internal class LivenessController : global::ListItems.ControllerBase
	{
		UILivenessRoot livenessRoot = null;

		public LivenessController (string rootName) : base(rootName)
		{
			global::Activities.OnlineSchedule.AddUnlockHandler (this.OnLivenessChanged);
			global::Activities.OnlineSchedule.AddProgressHandler (this.OnValueChanged);
			global::Activities.OnlineSchedule.AddAwardHandler (this.OnAwardChanged);
			// Both OnValueChanged and OnStateChanged go through AddProgressHandler, one taking a
			// value and the other taking none.
			global::Activities.OnlineSchedule.AddProgressHandler (this.OnStateChanged);
		}

		public override void Unsubscribe ()
		{
			global::Activities.OnlineSchedule.RemoveUnlockHandler (this.OnLivenessChanged);
			global::Activities.OnlineSchedule.RemoveProgressHandler (this.OnValueChanged);
			global::Activities.OnlineSchedule.RemoveAwardHandler (this.OnAwardChanged);
			global::Activities.OnlineSchedule.RemoveProgressHandler (this.OnStateChanged);
		}

		void OnStateChanged ()
		{
			if (livenessRoot != null) {
				livenessRoot.Refresh ();
			}
		}

		void OnAwardChanged (int type)
		{
			if (livenessRoot != null) {
				livenessRoot.RefreshAward (type);
			}
		}

		void OnValueChanged (int value)
		{
			if (livenessRoot != null) {
				livenessRoot.Refresh (value);
			}
		}

		void OnLivenessChanged (int livenessNum)
		{
			if (livenessRoot != null) {
				livenessRoot.Refresh (livenessNum);
			}
		}

		/// <summary>
		/// 打开活跃度界面
		/// </summary>
		public void Name ()
		{
			// Showing waits for the load callback and needs SetRoot to have supplied the panel by
			// then.
			DanceGame.DialogManager.Instance().GetUI (typeof (UILivenessRoot), (Component go) => {
				if (livenessRoot != null) {
					livenessRoot.ShowLiveness ();
				}
			});
		}

		/// <summary>
		/// 设置面板
		/// </summary>
		/// <param name="board"></param>
		public void SetRoot (UILivenessRoot board)
		{
			livenessRoot = board;
			// Ready mirrors whether a panel is present, so passing null marks the controller as
			// not ready.
			Ready = livenessRoot != null;
		}

		public void HandleSignal (sbyte signal)
		{
		}

		public void IsReady ()
		{
		}
	}
}
