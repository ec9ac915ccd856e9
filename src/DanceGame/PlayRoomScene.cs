using System.Collections;
using Gameplay;
using UnityEngine;

namespace DanceGame
{
	/// <summary>
	/// The role-create room world: the hall a player enters once a role is chosen and goes back to
	/// from a dance or the tutorial. Its scene is named after the world type.
	/// </summary>
	internal class PlayRoomScene : WorldBase
	{
		public static PlayRoomScene Instance
		{
			get { return WorldBase.Current() as PlayRoomScene; }
		}

		public override Metadata.WorldType WorldType()
		{
			return Metadata.WorldType.RoleCreateRoom;
		}

		/// <summary>
		/// Enters the world: its controller builds the preview character while the level loads, and
		/// the hall's controllers (main menu, settings, navigation, ...) are made; once they are, a
		/// player whose role was chosen when the world was entered enters the hall.
		/// </summary>
		public static PlayRoomScene Enter()
		{
			PlayRoomScene world = new PlayRoomScene();
			Game.StartCoroutine(ListItems.UIControllerProvider.GetRoleCreateRoom().CreateRoutine());
			Game.StartCoroutine(EnterHallRoutine(SessionController.GetInstance().GetRoleId() > 0L));
			Application.LoadLevel(Metadata.WorldType.RoleCreateRoom.ToString());
			return world;
		}

		private static IEnumerator EnterHallRoutine(bool roleChosen)
		{
			yield return Game.StartCoroutine(ListItems.UIControllerProvider.GetWaitHall().CreateRoutine());
			if (roleChosen)
			{
				ListItems.UIControllerProvider.GetWaitHall().EnterHall();
			}
		}
	}
}
