using UnityEngine;

namespace Gameplay
{
	internal class MainMenuState : SingleActionTask
	{
		private bool skipTransition = false;

		public MainMenuState(Player displayWidth, Metadata.Template template, Player queueListData) : base(displayWidth, template, queueListData)
		{ }

		protected override InternalOrderStatus Enter()
		{
			this.GetDisplayWidth.CurrentStandClipName(this.GetData);
			this.GetDisplayWidth.ExtraClipName(this.GetOrderState);
			skipTransition = true;

			// Only the local player disables the menu; other players entering this state leave the
			// UI alone.
			if (this.GetDisplayWidth is LocalPlayer)
			{
				ActivityControllers.MainMenuController uIMainMenuController = UIControllerManager.GetUIController<ActivityControllers.MainMenuController>("UIMainMenuController");
				uIMainMenuController.DisableMenu(true);
			}

			return InternalOrderStatus.Execute;
		}

		protected override InternalOrderStatus Resume()
		{
			isExecuting = false;

			// Removal runs only when an effect name is set.
			if (!ExtendedString.IsNullOrEmpty(this.resultType))
			{
				this.GetDisplayWidth.RemoveGfxByName(this.resultType);
			}

			this.GetDisplayWidth.HasBody();
			return InternalOrderStatus.Finish;
		}

		protected override InternalOrderStatus Exit()
		{
			isExecuting = false;

			// The flag is set only in Enter, so the stand and extra clips are restored only after
			// Enter replaced them.
			if (skipTransition)
			{
				this.GetDisplayWidth.ResetStandClip();
				this.GetDisplayWidth.ExtraClipName(string.Empty);
			}
			return InternalOrderStatus.End;
		}

		public override bool CanPause()
		{
			return true;
		}
	}
}
