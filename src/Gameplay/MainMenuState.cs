/*
 * Runs a three-stage action for the initiator. The first stage sets its stand and extra clips and,
 * for a local player, disables the main menu. The second removes the end graphic and loops, and
 * the third restores the clips and finishes.
 */
using UnityEngine;

namespace Gameplay
{
	internal class MainMenuState : SingleActionTask
	{
		/// <summary>
		/// Set by the first stage; the third stage resets the stand and extra clips only when it is
		/// true.
		/// </summary>
		private bool skipTransition = false;

		public MainMenuState(Player displayWidth, Metadata.Template template, Player queueListData) : base(displayWidth, template, queueListData)
		{ }

		protected override NonDanceActionState GetFirstState()
		{
			this.initiator.CurrentStandClipName(this.initiatorSecondaryAnim);
			this.initiator.ExtraClipName(this.initiatorSecondaryEndAnim);
			skipTransition = true;

			// Only a local initiator disables the main menu, through the controller looked up by
			// name.
			if (this.initiator is LocalPlayer)
			{
				ActivityControllers.MainMenuController uIMainMenuController = UIControllerManager.GetUIController<ActivityControllers.MainMenuController>("UIMainMenuController");
				uIMainMenuController.DisableMenu(true);
			}

			return NonDanceActionState.Running;
		}

		protected override NonDanceActionState GetSecondState()
		{
			isComplete = false;

			if (!ExtendedString.IsNullOrEmpty(this.initiatorEndAnim))
			{
				this.initiator.RemoveGfxByName(this.initiatorEndAnim);
			}

			this.initiator.HasBody();
			return NonDanceActionState.Looping;
		}

		protected override NonDanceActionState GetThirdState()
		{
			isComplete = false;

			if (skipTransition)
			{
				this.initiator.ResetStandClip();
				this.initiator.ExtraClipName(string.Empty);
			}
			return NonDanceActionState.Finished;
		}

		public override bool CanRun()
		{
			return true;
		}
	}
}
