/*
 * Runs role creation. The player picks a pattern by a 1-based index. SetCurrentModel selects it
 * and, if a character exists, rebuilds the preview character in a coroutine. That coroutine waits
 * for the items, enters the role create world, aims the camera and queues the pattern's show
 * actions. StartActionAni plays that queue one clip at a time. A random name request for the
 * chosen gender fills the name field when the reply arrives, and StartRoutine submits the role
 * through RoleCreator.
 */
using System.Collections;
using System.Collections.Generic;
using Metadata;

namespace ListItems
{
	internal class RoleCreateController : ControllerBase
	{
		UIRoleCreateRoomRoot m_roleCreateRootUI;
		global::Activities.RoleCreator m_roleCreate = new global::Activities.RoleCreator();
 		global::Gameplay.CharacterPresenter m_roleCreateWorld; 								// 创建角色时用将
 		List<string> m_ActionAniNames = new List<string>();

 		bool m_StartActionAni;

 		public RoleCreateController(string name) : base(name)
		{
			// The handler casts each reply to RandomRoleName_Re, writes its role name into the UI
			// when one is bound, and returns false.
			global::DanceGame.MessageBus.Register(name, 92, 1000, new global::DanceGame.MessageBus.ProtocolHandler(OnRandomName));
		}

		bool OnRandomName(LANRAREL.IO.Protocol protocol)
		{
			global::LANRAREL.RandomRoleName_Re tData = protocol as global::LANRAREL.RandomRoleName_Re;
			if (m_roleCreateRootUI != null)
			{
				m_roleCreateRootUI.SetNameText(tData.rolename.ToString());
			}

			return false;
		}

		public void StartRoutine()
		{
			// Only a successful CreateRole hides the whole UI and empties the action queue.
			if(m_roleCreate.CreateRole() == true)
			{
 				m_roleCreateRootUI.ShowAll(false);
 				m_ActionAniNames.Clear();
			}
		}

 		public void Name()
 		{
 			m_roleCreateRootUI.ShowConfirm();
 		}

		public override IEnumerator CreateRoutine()
		{
			// Builds the first character from pattern 0, yielding each frame until its items are
			// ready.
			m_roleCreateWorld = global::Gameplay.CharacterPresenter.CreateCharacter(0);

			while ( m_roleCreateWorld.Character().AreItemsReady() == false)
 			{
 				yield return null;
			}
		}

 		IEnumerator CreateRoleCreateWorld()
 		{
 			m_roleCreateWorld = null;

 			m_roleCreateWorld = global::Gameplay.CharacterPresenter.CreateCharacter(m_roleCreate.SelectedPatternId());
 			RoleCreateConfig _conf = Config.Item<RoleCreateConfig>();
			// Hides the preview of the gender opposite to the new character.
			if(m_roleCreateWorld.Character().CharacterGender() == global::Metadata.Gender.Male)
			{
				global::Gameplay.DemoBabyManager.SetPreviewVisible(global::Metadata.Gender.Female, false);
			}
			else
			{
				global::Gameplay.DemoBabyManager.SetPreviewVisible(global::Metadata.Gender.Male, false);

			}
			while (m_roleCreateWorld.Character().AreItemsReady() == false)
			{
				yield return null;
			}
 			// Enters the world only after the items are ready, then aims the camera and starts the
 			// show actions.
 			m_roleCreateWorld.Enter(global::Metadata.WorldType.RoleCreateRoom);

			ShowModelOnStage();

 			PlayActionAni(m_roleCreate.GetShowActions());
 		}

		private void PlayActionAni(string[] action)
		{
			m_ActionAniNames.Clear();
			m_ActionAniNames.AddRange(action);
			// The flag keeps a single StartActionAni coroutine; a call while it runs only replaces
			// the queue that coroutine reads.
			if(m_StartActionAni == false)
			{
				m_StartActionAni = true;
				Game.StartCoroutine(StartActionAni());
			}
		}

		IEnumerator StartActionAni()
		{
			m_roleCreateWorld.Character().AnimationComponent().wrapMode = UnityEngine.WrapMode.Once;

			while(m_ActionAniNames.Count > 0)
			{
				string playingAni = m_ActionAniNames[0];
				m_roleCreateWorld.Character().PlayAnimation(playingAni);
				// Waits up to 30 frames for the clip to exist, and stops early if the queue head
				// is replaced.
				int waitframe = 30;
				while(playingAni == m_ActionAniNames[0] && m_roleCreateWorld.Character().AnimationComponent()[playingAni] == null && waitframe-- > 0)
				{
					yield return null;
				}
				// If the head changed meanwhile, nothing is removed and the new head plays on the
				// next pass.
				if(playingAni == m_ActionAniNames[0])
				{
 					// remove head;
 					m_ActionAniNames.RemoveAt(0);

					if(m_roleCreateWorld.Character().AnimationComponent()[playingAni] != null)
 					{
						// From the stand pose, the clip plays and the loop waits up to 120 frames
						// while stand is still playing before the next entry.
						if(this.RoleCreateWorld.Character().AnimationComponent().IsPlaying("stand"))
						{
							this.RoleCreateWorld.Character().AnimationComponent().Play(playingAni);

							waitframe = 120;
							while(this.RoleCreateWorld.Character().AnimationComponent().IsPlaying("stand") && waitframe-- > 0)
							{
								yield return null;
							}
						}
						else
						{
							// Otherwise the clip plays and the loop moves on to the next entry
							// without waiting.
							m_roleCreateWorld.Character().AnimationComponent().Play(playingAni);
						}
					}
				}
			}
			m_StartActionAni = false;
		}

		public void OnModelReady()
		{
		}

		public void ShowModelOnStage()
		{
			HallRoomPage.SetPlayerCamera(RoleCreateWorld);
		}

		public void Bind(UIRoleCreateRoomRoot rootUI)
		{
			m_roleCreateRootUI = rootUI;
			if(m_roleCreateRootUI == null)
			{
				Ready = false;
				return;
			}
			Ready = true;
		}

		public void ToggleSelect()
		{
			// While the selection shows, this acts as the back button; otherwise it opens the
			// selection.
			if(m_roleCreateRootUI.IsSelecting)
			{
				var mainMenu = UIControllerManager.GetUIController<global::ActivityControllers.MainMenuController>("UIMainMenuController");
				mainMenu.BackButtonKeyHandler();
			}
			else
			{
				m_roleCreateRootUI.ShowSelect();
			}
		}
		public void SendRandomNameRequest()
		{
			LANRAREL.RandomRoleName _RandomRoleName = new LANRAREL.RandomRoleName()
			{
				gender = (sbyte)(m_roleCreate.Gender() == global::Metadata.Gender.Female ? 1 : 0)
			};
			global::Gameplay.ProtocolSender.SendProtocol(_RandomRoleName);
		}

		public void OnRoleSelected(int _role)
		{
			UnityEngine.Debug.Log("___________________________________SelectRole Clicked!");

			if(m_roleCreateRootUI == null)
			{
				return;
			}

            // The UI index is 1-based, so role 1 selects pattern 0. Confirm is then shown and a
            // random name is requested.
            _role--;
			int _set = _role;
			SetCurrentModel(_set);

			m_roleCreateRootUI.ShowConfirm();

			SendRandomNameRequest();
		}

		public void SetVisible(bool isShow)
		{
			if(isShow)
			{
				global::DanceGame.DialogManager.Instance().GetUI(typeof(UIRoleCreateRoomRoot), delegate(UnityEngine.Component obj) {
					m_roleCreateRootUI.ShowSelect();

					// Showing resets the player camera to none; ShowModelOnStage points it at the
					// character again.
					HallRoomPage.SetPlayerCamera(null);
				});
			}
			else
			{
				if(m_roleCreateRootUI == null)
				{
					return;
				}
				m_roleCreateRootUI.Hide();
			}
		}

		public void SetName(string _text)
		{
			m_roleCreate.SetRoleName(_text);
		}

		public void SetSecondaryName(string _text)
		{
			m_roleCreate.SetInviteCode(_text);
		}

		void SetCurrentModel (int _set)
		{
			m_roleCreate.SelectPattern(_set);
			// Before CreateRoutine has built a character, only the pattern is recorded and no
			// preview is rebuilt.
			if (RoleCreateWorld != null)
			{
				OnGenderChanged(global::Activities.RoleCreator.GetConfig().patterns[_set].gender, RoleCreateWorld);
			}
		}
 		
		public void OnGenderChanged(global::Metadata.Gender _gender, global::Gameplay.CharacterPresenter world)
 		{ 
 			// Both arguments are unused; the preview is rebuilt from the selected pattern.
 			Game.StartCoroutine(CreateRoleCreateWorld()); 			
 		}

		public global::Gameplay.CharacterPresenter ModelRoot()
		{
			return RoleCreateWorld;
		}

		private global::Gameplay.CharacterPresenter RoleCreateWorld
		{
			get { return m_roleCreateWorld; }
		}
	}
}
