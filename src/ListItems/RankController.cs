/*
 * Drives the rank dialog. The constructor subscribes to rank table changes, face photos and
 * faction changes, and each one forwards to the dialog only when one is bound. Table events also
 * require the changed table to be the one shown. Bind stores the dialog, sets Ready and registers
 * a visibility check with the waiting room. ShowRank opens or closes the dialog, asking the player
 * first when busy; ShowRankng is the open-only path used after that confirm.
 */
using System.Collections;
using System.Collections.Generic;
using Metadata;

namespace ListItems
{
	///////////////////////////////////////////////////////////////////////////////
	// 排行榜相关界面的管理类
	///////////////////////////////////////////////////////////////////////////////
	class RankController : ControllerBase
	{
		UIRankRoot m_RankRootUI;

		public RankController (string name)
			: base (name)
		{
			RankManager.TableChanged += OnRefreshRankList;
			RankManager.LineFriendRankChanged += OnRefreshRankLineList;

			global::ActivityControllers.PhotoCache.Instance.AddFacePhotoHandler (OnUpdatePhoto);

			global::Activities.PlayerIdMapper.GetInstance().AddFactionChanged(new global::Activities.PlayerIdMapper.FactionIdHandler (RefreshRankDataWhenPlayerMarkedChanged));
		}

        private void RefreshRankDataWhenPlayerMarkedChanged(long playerid)
		{
		    if (m_RankRootUI != null)
            {
                m_RankRootUI.RefreshClub(playerid);
            }
		}

		void OnUpdatePhoto (int photoType, long id, UnityEngine.Texture2D photoTex, bool isTex)
		{
			if(m_RankRootUI != null)
			{
				m_RankRootUI.RefreshPhoto(id, photoTex);
			}
		}

		public override void Unsubscribe()
		{
			// Removes the table, line friend and photo handlers, then runs the base unsubscribe.
			RankManager.TableChanged -= OnRefreshRankList;
			RankManager.LineFriendRankChanged -= OnRefreshRankLineList;

            global::ActivityControllers.PhotoCache.Instance.RemoveFacePhotoHandler(OnUpdatePhoto);

            base.Unsubscribe();
		}
		void OnRefreshRankList(RankManager.RankTable table)
		{
			if(m_RankRootUI != null)
			{
				// Changes to other tables are ignored, so only the shown table is redrawn.
				if(table != m_RankRootUI.Table) return;
				m_RankRootUI.UpdateUI();
			}
		}

		void OnRefreshRankItem(RankManager.RankTable table)
		{
			if(m_RankRootUI != null)
			{
				if(table != m_RankRootUI.Table) return;
				m_RankRootUI.UpdateUI();
			}
		}
		void OnRefreshRankLineList(RankManager.RankTable table)
		{
			if(m_RankRootUI != null)
			{
				if(table != m_RankRootUI.Table) return;
				m_RankRootUI.UpdateLineFrdRankUI();
			}
		}

        public override IEnumerator CreateRoutine ()
        {
            return null;
        }

		private bool SelectLevelIsRanking()
		{
			return Name();
		}

		public void Bind(UIRankRoot rankUI)
		{
			m_RankRootUI = rankUI;
			if(m_RankRootUI == null)
			{
				Ready = false;
			}
			else
			{
				Ready = true;
			}

			WaitingRoomController waitingRoom = UIControllerManager.GetUIController<WaitingRoomController>("UIWaitingRoomController");
			// Delegates built from the same target and method compare equal, so this check keeps
			// SelectLevelIsRanking from being added twice across repeated Bind calls.
			if (waitingRoom != null && !waitingRoom.joystickTargets.Contains(new global::DanceGame.DialogManager.Condition2(SelectLevelIsRanking)))
			{
				waitingRoom.joystickTargets.Add(new global::DanceGame.DialogManager.Condition2(SelectLevelIsRanking));
			}
		}

		/// <summary>
		/// True only when a dialog is bound and visible. SelectLevelIsRanking, which is added to
		/// the waiting room's joystick targets, returns this value.
		/// </summary>
		public bool Name()
		{
			return m_RankRootUI != null && m_RankRootUI.Visible;
		}

		public void ShowRank(bool isShow, RankManager.RankTable table = default(RankManager.RankTable))
		{
			bool show = isShow;
			// Copied to locals so the callbacks below capture this call's values.
			RankManager.RankTable newTable = table;

			// 玩家忙碌时不可直接打开排行榜
			if (show && global::Gameplay.LocalPlayer.GetInstance().IsMainPlayerBusy())
			{
                // When busy, a following player only gets a hint. Otherwise a confirm offers to
                // re-enable control and open the rank list on OK. Hide requests never reach this
                // check.
                if (global::Gameplay.LocalPlayer.GetInstance().IsFollowing())
                {
                    PopupMessage msgCmdData = SysMessageController.Popup(Config.Item<global::Metadata.NonDanceActionMsgConfig>().in_interactive_instant_action_hint, PopupMessage.MessageBoxStyle.Default);
                    return;
                }
				PopupMessage uiMsgCmdData = SysMessageController.Popup(Config.Item<global::Metadata.NonDanceActionMsgConfig>().cant_open_rank_hint, PopupMessage.MessageBoxStyle.Confirm);
				uiMsgCmdData.OnOk = delegate(MessageContext userdata) {
					global::Gameplay.LocalPlayer.GetInstance().SetControlEnabled(true, true);
					ShowRankng(newTable);
					return;
				};
				return;
			}

		    global::DanceGame.DialogManager.Instance().GetUI(typeof (UIRankRoot), delegate (UnityEngine.Component obj)
			{
				if(m_RankRootUI != null)
				{
					// Show and the table change run only when the requested state differs, so a
					// table passed while the dialog is already open is not applied. A default
					// table keeps the current one. The guide event fires on every show request.
					if(show != m_RankRootUI.Visible)
                    {
                        m_RankRootUI.Show(show);
						if (newTable != default(RankManager.RankTable))
						{
							m_RankRootUI.Table = newTable;
						}
					}
					// 触发新手引导
					if(show)
					{
						global::Gameplay.PlayerGuideManager.Instance().TryTriggerEvent("OpenRank");
					}
				}
			}
			);
		}

        void ShowRankng(RankManager.RankTable table)
        {
            RankManager.RankTable newTable = table;
            global::DanceGame.DialogManager.Instance().GetUI(typeof(UIRankRoot), delegate(UnityEngine.Component obj) {
                if (m_RankRootUI != null)
				{
                    // Unlike ShowRank this only opens, and the guide event fires even when the
                    // dialog is already visible.
                    if (!m_RankRootUI.Visible)
				    {
				        m_RankRootUI.Show(true);
				        if (newTable != default(RankManager.RankTable))
				        {
				            m_RankRootUI.Table = newTable;
				        }
				    }
                    global::Gameplay.PlayerGuideManager.Instance().TryTriggerEvent("OpenRank");
				}
            });
        }

        public void ShowRankDialog()
        {
            if (m_RankRootUI != null)
            {
                m_RankRootUI.ShowRankDlg();
            }
        }
	}
}
