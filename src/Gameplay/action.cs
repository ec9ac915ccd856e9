/*
 * Handles non-dance actions: solo moves and two-player interactions. NonDanceActionManager is a
 * singleton created lazily. It indexes the templates through LoadTemplates, checks the local
 * player's requests and sends them through ProtocolSender as RoomAction commands. It also builds
 * action objects for players, given by id, through CreateAction or TryCreateActionBetween. It
 * keeps mount-type actions pending per initiator so that RecordActiveActions and
 * ProcessPendingActions can replay them, and it caches which interactive commands the local player
 * may use. SingleActionTask runs a solo action as a prepare clip, a middle stage and an end clip,
 * and moves on through coroutines timed to each clip's length.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using App.Layout;

namespace Gameplay
{
    class NonDanceActionManager
    {
        /// <summary>
        /// These numbers are what CreateAction receives as its mode; no member has the value 2, so
        /// a mode of 2 builds nothing.
        /// </summary>
        public enum ActionCreateMode
        {
            Single = 0,
            Interactive = 1,
            InteractiveNoWait = 3,
        };

        /// <summary>
        /// AddPendingAction stores only pending actions of this room action type.
        /// </summary>
        private const int RoomActionTypeMount = 3;

        static NonDanceActionManager sm_Instance = null;
        public System.Action<int> OnStateChanged;
        public RefreshHandler Refreshed;
        
        /// <summary>
        /// Pending actions are keyed by initiator id, so a newer action from the same initiator
        /// replaces the older one.
        /// </summary>
        Dictionary<long, PendingAction> m_roomBindDic = new Dictionary<long, PendingAction>();
        Dictionary<string, Metadata.NonDanceActionSingleTemplate> m_singleTemplate = new Dictionary<string, Metadata.NonDanceActionSingleTemplate>();
		/// <summary>
		/// Each command maps to four slots chosen by initiator and acceptor gender: 0 is male to
		/// male, 1 female to male, 2 male to female and 3 female to female.
		/// </summary>
		Dictionary<string, Metadata.NonDanceActionInteractiveTemplate[]> m_interactiveTemplate = new Dictionary<string, Metadata.NonDanceActionInteractiveTemplate[]>();
        /// <summary>
        /// Holds at most one interactive template per command, with its restriction result for the
        /// local player (0, or a Consume count); GetRestrictCache rebuilds it when it is dirty.
        /// </summary>
        Dictionary<Metadata.Template, int> m_actionValidation;
        bool m_actionValidationDirty;

		/// <summary>
		/// This is read when the singleton is constructed, so the config must be loaded before the
		/// first Instance call.
		/// </summary>
		Metadata.NonDanceActionMsgConfig m_msgConfig = Metadata.Config.Item<Metadata.NonDanceActionMsgConfig>();

        public readonly float triggerDistance = 6.1f;

        private NonDanceActionManager()
        {
        }

        /// <summary>
        /// Must run once before any lookup. Dictionary.Add throws on a duplicate key, so a second
        /// call, or two single templates sharing a command, throws.
        /// </summary>
        public void LoadTemplates()
        {
            foreach (Metadata.NonDanceActionSingleTemplate template in Metadata.Template.Items<Metadata.NonDanceActionSingleTemplate>())
            {
                m_singleTemplate.Add(template.command, template);
            }
            foreach (Metadata.NonDanceActionInteractiveTemplate template in Metadata.Template.Items<Metadata.NonDanceActionInteractiveTemplate>())
            {
                // Interactive templates hidden from the list are not indexed, so they cannot be
                // found by command and never enter the restriction cache.
                if (!template.show_in_list)
                    continue;
				Metadata.NonDanceActionInteractiveTemplate[] templateGroup;
				if (!m_interactiveTemplate.TryGetValue(template.command, out templateGroup))
				{
					templateGroup = new Metadata.NonDanceActionInteractiveTemplate[4];
					m_interactiveTemplate.Add(template.command, templateGroup);
				}
                // A gender of Both fills every matching slot, and a later template for the same
                // command overwrites slots already filled. Example: initiator Both with acceptor
                // Female writes slots 2 and 3.
                switch (template.initiator_gender)
                {
					case Metadata.Gender.Male:
					{
                        switch (template.acceptor_gender)
                        {
							case Metadata.Gender.Male:
								templateGroup[0] = template;
								break;
							case Metadata.Gender.Female:
								templateGroup[2] = template;
								break;
							case Metadata.Gender.Both:
							{
								templateGroup[0] = template;
								templateGroup[2] = template;
								break;
							}
						}
						break;
					}
					case Metadata.Gender.Female:
					{
                        switch (template.acceptor_gender)
                        {
							case Metadata.Gender.Male:
								templateGroup[1] = template;
								break;
							case Metadata.Gender.Female:
								templateGroup[3] = template;
								break;
							case Metadata.Gender.Both:
							{
								templateGroup[1] = template;
								templateGroup[3] = template;
								break;
							}
						}
						break;
					}
					case Metadata.Gender.Both:
					{
                        switch (template.acceptor_gender)
                        {
							case Metadata.Gender.Male:
							{
								templateGroup[0] = template;
								templateGroup[1] = template;
								break;
							}
							case Metadata.Gender.Female:
							{
								templateGroup[2] = template;
								templateGroup[3] = template;
								break;
							}
							case Metadata.Gender.Both:
							{
								templateGroup[0] = template;
								templateGroup[1] = template;
								templateGroup[2] = template;
								templateGroup[3] = template;
								break;
							}
						}
						break;
					}
				}
			}
		}


		public bool TryGetSingleTemplate(string command, out Metadata.NonDanceActionSingleTemplate template)
		{
			return m_singleTemplate.TryGetValue(command, out template);
		}
		
		/// <summary>
		/// Marks the cache dirty and rebuilds it at once, so Refreshed listeners see results for
		/// the local player's current gender and items.
		/// </summary>
		public void Refresh()
		{
            m_actionValidationDirty = true;
			this.RebuildRestrictCache();
			
			if (Refreshed != null)
				Refreshed();

		}

		/// <summary>
		/// The slot is 0 for a male local player and 1 otherwise, plus 2 when the selected player
		/// is female. Example: a female local player who selects a female gets slot 3.
		/// </summary>
		public bool TryGetInteractiveTemplate(string command, out Metadata.NonDanceActionInteractiveTemplate template)
		{
			template = null;
            Metadata.NonDanceActionInteractiveTemplate[] templateGroup;
			if (m_interactiveTemplate.TryGetValue(command, out templateGroup))
			{
				int index;
				if (LocalPlayer.GetInstance().CurrentGender() == Metadata.Gender.Male)
					index = 0;
				else
					index = 1;
                if (LocalPlayer.GetInstance().SelectedPlayer() != null)
                {
					if (LocalPlayer.GetInstance().SelectedPlayer().CurrentGender() == Metadata.Gender.Female)
						index += 2;
					template = templateGroup[index];
				}
				else if (templateGroup[index] == templateGroup[index + 2])
				{
					template = templateGroup[index];
				}
				else
				{
					return false;
				}
			}
			return true;
		}
        
        
		/// <summary>
		/// All checks run before anything is sent, and on failure error holds the configured
		/// message of the check that failed. Single actions go out with action type 0 and carry a
		/// target only if someone is selected. Interactive actions carry the template's room action
		/// type.
		/// </summary>
		public bool TryStartAction(Metadata.BaseNonDanceActionTemplate particular, out string error, bool immediate)
		{
			error = string.Empty;
            if (particular is Metadata.NonDanceActionSingleTemplate)
            {
                var single = particular as Metadata.NonDanceActionSingleTemplate;
                if (!this.CheckSingleConditions(single, out error))
                    return false;
                if (this.IsActionBlocked(particular))
                    return false;

                LANRAREL.RoomAction action = new LANRAREL.RoomAction();
                action.actiontype = 0;
                action.actionid = single.id;
                action.actionnum = 1;
                if (LocalPlayer.GetInstance().SelectedPlayer() != null)
                    action.targetroleid = LocalPlayer.GetInstance().SelectedPlayer().GetId();
                ProtocolSender.SendCommand(action);
            }
            else if (particular is Metadata.NonDanceActionInteractiveTemplate)
            {
                Metadata.NonDanceActionInteractiveTemplate interactive = particular as Metadata.NonDanceActionInteractiveTemplate;
                if (!this.CheckInteractiveConditions(interactive, out error))
                    return false;
                if (this.IsActionBlocked(particular))
                    return false;
                if (interactive.hornType != Metadata.HornType.None)
                {
                    ActivityControllers.MainMenuController mainMenu = UIControllerManager.GetUIController<ActivityControllers.MainMenuController>("UIMainMenuController");
                    Debug.Log("~~~~~~~~~~~~~~~~~~~~~TODO:" + interactive.hornType);
                    error = interactive.hornType.ToString();
                }
                else
                {
                    this.SendInteractiveAction(interactive, immediate, string.Empty);
                }
            }
            return true;


		}

		public bool TryStart(Metadata.BaseNonDanceActionTemplate particular, out string error)
		{
			return this.TryStartAction(particular, out error, false);
		}

        private bool IsActionBlocked(Metadata.BaseNonDanceActionTemplate particular)
		{
            return false;
		}

        /// <summary>
        /// The call in TryStartAction comes after CheckInteractiveConditions, which makes sure a
        /// player is selected, so SelectedPlayer() is set here.
        /// </summary>
        private void SendInteractiveAction(Metadata.NonDanceActionInteractiveTemplate particular, bool immediate, string message)
        {
            int bubbleId = ExtendedIDictionary.Get<Metadata.Template, int>(GetRestrictCache(), particular, 0);
            LANRAREL.RoomAction action = new LANRAREL.RoomAction();
            action.actiontype = (sbyte)particular.room_action_type;
            action.actionid = particular.id;
            action.targetroleid = LocalPlayer.GetInstance().SelectedPlayer().GetId();
            action.actionnum = 1;
            ProtocolSender.SendCommand(action);
            DebugLog.Log("RoomAction Send!!! actiontype: {0}, actionid: {1}, targetroleid: {2}", action.actiontype, action.actionid, action.targetroleid);
        }
		 
		/// <summary>
		/// A busy player gets one of two messages, depending on whether it is in its idle state. An
		/// initiator gender other than Both must match the local player's gender.
		/// </summary>
		private bool CheckSingleConditions(Metadata.NonDanceActionSingleTemplate particular, out string error)
		{
			LocalPlayer instance = LocalPlayer.GetInstance();
			if (instance.IsBusy())
			{
				if (instance.IsIdleState())
				{
                    error = m_msgConfig.error_downloading;
				}
				else
				{
                    error = m_msgConfig.error_stop_other_action;
				}
				return false;
			}
			if (particular.initiator_gender != Metadata.Gender.Both && particular.initiator_gender != LocalPlayer.GetInstance().CurrentGender())
			{
                error = m_msgConfig.error_wrong_gender;
				return false;
			}
            error = string.Empty;
			return true;
		}

		/// <summary>
		/// The checks run in a fixed order and the first failure sets the message: busy, nobody
		/// selected, selected player pending in the mall, then the template's restriction, which
		/// fails on a negative CheckRestriction result.
		/// </summary>
		private bool CheckInteractiveConditions(Metadata.NonDanceActionInteractiveTemplate particular, out string error)
		{
			LocalPlayer instance = LocalPlayer.GetInstance();
			if (instance.IsBusy())
			{
                error = m_msgConfig.error_stop_other_action;
				return false;
			}
			if (LocalPlayer.GetInstance().SelectedPlayer() == null)
			{
                error = m_msgConfig.error_no_selected_player;
				return false;
			}
            if (LocalPlayer.GetInstance().SelectedPlayer().IsMallPending())
            {
                error = m_msgConfig.error_in_mall;
                return false;
            }
            if (particular.action_restrict > 0)
			{
				Metadata.NonDanceActionRestrictTemplate limit = Metadata.Template.GetValue(particular.action_restrict) as Metadata.NonDanceActionRestrictTemplate;
                DebugLog.AssertCondition(limit != null);
				if (CheckRestriction(limit) < 0)
				{
                    error = limit.invalid_description;
					return false;
				}
			}
            error = string.Empty;
			return true;
		}
        
        /// <summary>
        /// Single builds a solo action, Interactive builds a paired action with wait set to true,
        /// and InteractiveNoWait builds one with wait set to false; any other mode returns null.
        /// </summary>
        public NonDanceActionBase CreateAction(int templateId, int mode, Player initiator, Player acceptor)
		{
			switch ((ActionCreateMode)mode)
			{
				case ActionCreateMode.Single:
				{
                    return this.CreateSingleAction(templateId, initiator, acceptor);
				}
				case ActionCreateMode.Interactive:
				{
                    return this.CreateWaitingInteractiveAction(templateId, initiator, acceptor);
				}
                case ActionCreateMode.InteractiveNoWait:
                {
                    return this.CreateInteractiveAction(templateId, initiator, acceptor, false);
                }
            }
            return null;
        }

        /// <summary>
        /// Prepares each non-empty clip of the player's gender variant; any gender other than Male
        /// uses the girl clips.
        /// </summary>
        public void QueueSingleAnimations(Metadata.NonDanceActionSingleTemplate particular, Player player)
        {
            if (player.CurrentGender() == Metadata.Gender.Male)
            {
                if (!ExtendedString.IsNullOrEmpty(particular.prepare_action_boy))
                    player.PrepareClip(particular.prepare_action_boy);
                if (!ExtendedString.IsNullOrEmpty(particular.stand_action_boy))
                    player.PrepareClip(particular.stand_action_boy);
                if (!ExtendedString.IsNullOrEmpty(particular.move_action_boy))
                    player.PrepareClip(particular.move_action_boy);
                if (!ExtendedString.IsNullOrEmpty(particular.end_action_boy))
                    player.PrepareClip(particular.end_action_boy);
            }
            else
            {
                if (!ExtendedString.IsNullOrEmpty(particular.prepare_action_girl))
                    player.PrepareClip(particular.prepare_action_girl);
                if (!ExtendedString.IsNullOrEmpty(particular.stand_action_girl))
                    player.PrepareClip(particular.stand_action_girl);
                if (!ExtendedString.IsNullOrEmpty(particular.move_action_girl))
                    player.PrepareClip(particular.move_action_girl);
                if (!ExtendedString.IsNullOrEmpty(particular.end_action_girl))
                    player.PrepareClip(particular.end_action_girl);
            }
        }

        public void QueueInteractiveAnimations(Metadata.NonDanceActionInteractiveTemplate particular, Player initiator, Player acceptor)
        {
            if (!ExtendedString.IsNullOrEmpty(particular.prepare_action_initiator))
                initiator.PrepareClip(particular.prepare_action_initiator);
            if (!ExtendedString.IsNullOrEmpty(particular.stand_action_initiator))
                initiator.PrepareClip(particular.stand_action_initiator);
            if (!ExtendedString.IsNullOrEmpty(particular.move_action_initiator))
                initiator.PrepareClip(particular.move_action_initiator);
            if (!ExtendedString.IsNullOrEmpty(particular.end_action_initiator))
                initiator.PrepareClip(particular.end_action_initiator);
            if (!ExtendedString.IsNullOrEmpty(particular.prepare_action_acceptor))
                acceptor.PrepareClip(particular.prepare_action_acceptor);
            if (!ExtendedString.IsNullOrEmpty(particular.stand_action_acceptor))
                acceptor.PrepareClip(particular.stand_action_acceptor);
            if (!ExtendedString.IsNullOrEmpty(particular.move_action_acceptor))
                acceptor.PrepareClip(particular.move_action_acceptor);
            if (!ExtendedString.IsNullOrEmpty(particular.end_action_acceptor))
                acceptor.PrepareClip(particular.end_action_acceptor);

        }

        /// <summary>
        /// Returns null for a missing initiator or an id that is not a single template. Clips are
        /// prepared before the action is built. Instant maps to Instant, Persist to Solo and Move
        /// to LinkedSolo, and any other action type gives null.
        /// </summary>
        private NonDanceActionBase CreateSingleAction(int templateId, Player initiator, Player acceptor)
        {
            if (initiator == null)
                return null;
            Metadata.NonDanceActionSingleTemplate limit = Metadata.Template.GetValue(templateId) as Metadata.NonDanceActionSingleTemplate;
            if (limit == null)
                return null;

            this.QueueSingleAnimations(limit, initiator);
            switch (limit.action_type)
            {
                case Metadata.ActionType.Instant:
                    {
                        return NonDanceActionBase.Create(initiator, NonDanceActionType.Instant, limit, acceptor);
                    }
                case Metadata.ActionType.Persist:
                    {
                        return NonDanceActionBase.Create(initiator, NonDanceActionType.Solo, limit, acceptor);
                    }
                case Metadata.ActionType.Move:
                    {
                        return NonDanceActionBase.Create(initiator, NonDanceActionType.LinkedSolo, limit, acceptor);
                    }
            }
            return null;
        }

        /// <summary>
        /// Needs both players and an interactive template id. Instant maps to LinkedInstant,
        /// Persist to Paired and Move to LinkedPaired, and wait is passed straight through.
        /// </summary>
        private NonDanceActionBase CreateInteractiveAction(int templateId, Player initiator, Player acceptor, bool wait)
        {
            if (initiator == null || acceptor == null)
                return null;
            Metadata.NonDanceActionInteractiveTemplate limit = Metadata.Template.GetValue(templateId) as Metadata.NonDanceActionInteractiveTemplate;
            if (limit == null)
                return null;
            this.QueueInteractiveAnimations(limit, initiator, acceptor);
            switch (limit.action_type)
            {
                case Metadata.ActionType.Instant:
                    {
                        return NonDanceActionBase.Create(initiator, NonDanceActionType.LinkedInstant, limit, acceptor, wait);
                    }
                case Metadata.ActionType.Persist:
                    {
                        return NonDanceActionBase.Create(initiator, NonDanceActionType.Paired, limit, acceptor, wait);
                    }
                case Metadata.ActionType.Move:
                    {
                        return NonDanceActionBase.Create(initiator, NonDanceActionType.LinkedPaired, limit, acceptor, wait);
                    }
            }
            return null;
        }
        private NonDanceActionBase CreateWaitingInteractiveAction(int templateId, Player initiator, Player acceptor)
        {
            return this.CreateInteractiveAction(templateId, initiator, acceptor, true);
        }

        /// <summary>
        /// An id that is not a restriction template counts as no restriction and returns 0.
        /// </summary>
        public int CheckRestrictionById(int restrictId)
        {
            Metadata.NonDanceActionRestrictTemplate limit = Metadata.Template.GetValue(restrictId) as Metadata.NonDanceActionRestrictTemplate;
            if (limit == null)
                return 0;
            return this.CheckRestriction(limit);
        }

        /// <summary>
        /// Returns -1 when the restriction is not met and 0 when it is, except Consume, which
        /// returns a count. Equip needs every listed id to be found on the active controller. Own
        /// needs a positive bag count for every listed id. An empty Equip or Own list passes with
        /// 0, and an unknown restriction type returns -1.
        /// </summary>
        public int CheckRestriction(Metadata.NonDanceActionRestrictTemplate particular)
        {
            LocalPlayer instance = LocalPlayer.GetInstance();
            int equipId;
            switch (particular.restrict_type)
            {
                case Metadata.RestrictType.Equip:
                {
                    int[] equipIds = particular.equip_id;
                    int i;
                    for (i = 0; i < equipIds.Length; i++)
                    {
                        equipId = equipIds[i];
                        if (instance.ActiveController().FindItemById(equipId) == null)
                        {
                            return -1;
                        }
                    }
                    break;
                }
                case Metadata.RestrictType.Own:
                {
                    int[] ownIds = particular.equip_id;
                    int i;
                    for (i = 0; i < ownIds.Length; i++)
                    {
                        equipId = ownIds[i];
                        int ownCount = ActivityControllers.GameSingleton.GetZeroTypeBagItems().CountAvailableById(equipId);
                        if (ownCount <= 0)
                        {
                            return -1;
                        }
                    }
                    break;
                }
                case Metadata.RestrictType.Consume:
                {
                    int[] consumeIds = particular.equip_id;
                    int i;
                    for (i = 0; i < consumeIds.Length; i++)
                    {
                        equipId = consumeIds[i];
                        int consumeCount = ActivityControllers.GameSingleton.GetZeroTypeBagItems().CountAvailableById(equipId);
                        if (consumeCount <= 0)
                        {
                            return -1;
                        }
                        // Consume returns the available count of the first listed id, for example
                        // 3 when three are in the bag, so a met Consume result is positive rather
                        // than 0.
                        return consumeCount;
                    }
                    break;
                }
                default:
                {
                    return -1;
                }
            }
            return 0;
        }
		 
		/// <summary>
		/// For each command group the slots are tried in order 0 to 3. The first template the local
		/// gender may start, and whose restriction result is not negative, is stored with that
		/// result, and the group stops there. Example: for a female player, a male-only slot 0 is
		/// skipped and a female slot 1 that passes is stored. A template filling several slots is
		/// stored once. Returns true on every path.
		/// </summary>
		public bool RebuildRestrictCache()
		{
            if (m_actionValidation == null)
                m_actionValidation = new Dictionary<Metadata.Template, int>();
            m_actionValidation.Clear();
            Metadata.Gender gender = LocalPlayer.GetInstance().CurrentGender();
            foreach (Metadata.NonDanceActionInteractiveTemplate[] templateGroup in m_interactiveTemplate.Values)
			{
                foreach (Metadata.NonDanceActionInteractiveTemplate template in templateGroup)
				{
                    if (null == template)
                        continue;
					if (template.initiator_gender != Metadata.Gender.Both && gender != template.initiator_gender)
						continue;
                    int validation = 0;
                    if (template.action_restrict > 0)
					{
                        validation = CheckRestrictionById(template.action_restrict);
                        if (validation < 0)
                            continue;
					}
                    m_actionValidation[template] = validation;
                    break;
				}
			}
            m_actionValidationDirty = false;
			return true;
		}
		 
		public static void SendRoomActionEnd(sbyte actionType)
		{
			LANRAREL.RoomActionEnd actionEnd = new LANRAREL.RoomActionEnd();
			ProtocolSender.SendCommand(actionEnd);
            DebugLog.Log("RoomActionEnd!!!!!!!!!!");
		}

        /// <summary>
        /// Returns false only when the initiator is not registered; an acceptor id of 0 means there
        /// is no acceptor. For action type 1, if either player is pending in the mall, no
        /// interaction starts. A RoomActionEnd is sent when the initiator is the local player, and
        /// true is still returned.
        /// </summary>
        public bool TryCreateActionBetween(int actionId, sbyte actionType, long initiatorId, long acceptorId, bool fromPending)
		{
            Player initiator = ItemRegistry.GetInstance().FindById(initiatorId);
            if (initiator != null)
            {
                Player acceptor = null;
				if (acceptorId != 0)
				{
					acceptor = ItemRegistry.GetInstance().FindById(acceptorId);
				}
                bool checkMall = actionType == 1 || actionType == 1;
                if (checkMall)
                {
                    if (initiator.IsMallPending() || (acceptor != null && acceptor.IsMallPending()))
                    {
                        if (initiator is LocalPlayer)
                        {
                            SendRoomActionEnd(0);
                        }
                        DebugLog.Log("player in mall, action does not create");
                        return true;
                    }
                }
                
                initiator.StartInteraction(actionId, actionType, acceptor, fromPending);
                return true;
            }
			return false;
		}

        /// <summary>
        /// Replays each stored action whose two players are both registered and have an active
        /// controller. Entries that fail this are not retried, because the whole map is cleared
        /// afterwards.
        /// </summary>
        public void ProcessPendingActions()
        {

            foreach (var item in m_roomBindDic)
            {
                long uid0 = item.Key;
                long uid1 = item.Value.AcceptorId;
                int actionId = item.Value.ActionId;
                int actionType = item.Value.ActionType;

                Player player0 = ItemRegistry.GetInstance().FindById(uid0);
                if (player0 == null || player0.ActiveController() == null)
                    continue;
                Player player1 = ItemRegistry.GetInstance().FindById(uid1);
                if (player1 == null || player1.ActiveController() == null)
                    continue;
                TryCreateActionBetween(actionId, (sbyte)actionType, uid0, uid1, true);
            }
            m_roomBindDic.Clear();
        }

        /// <summary>
        /// Only the mount type is stored; other types are ignored.
        /// </summary>
        public void AddPendingAction(long user0, long user1, int actionId, int actionType)
        {
            Debug.Log("actionType_:" + actionType);
            switch(actionType)
            {
                case RoomActionTypeMount:
                {
                    PendingAction action = new PendingAction();
                    action.InitiatorId = user0;
                    action.ActionId = actionId;
                    action.AcceptorId = user1;
                    action.ActionType = actionType;
                    if (m_roomBindDic.ContainsKey(user0))
                    {
                        m_roomBindDic[user0] = action;
                    }
                    else
                    {
                        m_roomBindDic.Add(user0, action);
                    }
                    break;
                }
            }
        }
		/// <summary>
		/// Copies every player's active interactive action into the pending map, where
		/// AddPendingAction keeps only the mount-type ones, so ProcessPendingActions can replay
		/// them later.
		/// </summary>
		public void RecordActiveActions()
		{
            foreach (Player player in ItemRegistry.GetInstance())
            {
                if (player == null)
                    continue;
                NonDanceActionBase action = player.ActiveState();
                if (action == null)
                    continue;
                Debug.Log("RecordMountAction ID:" + action.ActionId());
                Metadata.NonDanceActionInteractiveTemplate interactive = Metadata.Template.GetValue(action.ActionId()) as Metadata.NonDanceActionInteractiveTemplate;
                if (interactive != null)
                {

                    long user0 = action.Initiator().GetId();
                    long user1 = action.Acceptor().GetId();

                    AddPendingAction(user0, user1, action.ActionId(), interactive.room_action_type);

                }
            }
		}

        /// <summary>
        /// Removes by initiator key first; otherwise removes the first entry whose acceptor
        /// matches. The break right after Remove matters, because changing a Dictionary makes its
        /// enumerator throw on the next step.
        /// </summary>
        public void RemovePendingAction(long playerId)
		{
            if (m_roomBindDic.ContainsKey(playerId))
			{
		        m_roomBindDic.Remove(playerId);
            }
            else
            {
                foreach (var item in m_roomBindDic)
                {
                    if (item.Value.AcceptorId == playerId)
                    {
                        m_roomBindDic.Remove(item.Key);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Takes the item GetItemAt(56) returns and scans every interactive template, not only the
        /// listed ones. It returns the first whose restriction lists that item's ID and gives
        /// exactly 0. A met Consume restriction returns a positive count, so only Equip and Own
        /// restrictions can match here.
        /// </summary>
        public Metadata.NonDanceActionInteractiveTemplate FindDisplayedItemAction()
        {
            if (LocalPlayer.GetInstance().ActiveController() == null)
                return null;
            ItemDisplay itemDisplay = LocalPlayer.GetInstance().ActiveController().GetItemAt(56);
            if (itemDisplay == null)
                return null;
            foreach (Metadata.NonDanceActionInteractiveTemplate item in Metadata.Template.Items<Metadata.NonDanceActionInteractiveTemplate>())
            {
                Metadata.NonDanceActionRestrictTemplate limit = null;
                if (item.action_restrict > 0)
                {
                    Metadata.NonDanceActionRestrictTemplate template = Metadata.Template.GetValue(item.action_restrict) as Metadata.NonDanceActionRestrictTemplate;
                    limit = template;

                    if (template !=null && limit.equip_id !=null && limit.equip_id.Length > 0 && CheckRestriction(limit) == 0 )
                    {
                        foreach (var equipId in limit.equip_id)
                        {
                            if (equipId == itemDisplay.ID)
                                return item;
                        }
                    }
                }
            }
            return null;
        }

        private struct PendingAction
        {
            public int ActionId;
            public long InitiatorId;
            public long AcceptorId;
            public int ActionType;
        }

        public delegate void RefreshHandler();

        /// <summary>
        /// The instance is created on the first call and the same one is returned on later calls.
        /// </summary>
        public static NonDanceActionManager Instance()
        {
            if (sm_Instance == null)
                sm_Instance = new NonDanceActionManager();
            return sm_Instance;
        }

        public IEnumerable<Metadata.NonDanceActionSingleTemplate> GetSingleTemplates()
        {
            return m_singleTemplate.Values;
        }

        public IEnumerable<Metadata.NonDanceActionInteractiveTemplate[]> GetInteractiveTemplateSets()
        {
            return m_interactiveTemplate.Values;
        }

        public Metadata.NonDanceActionMsgConfig GetMsgConfig()
        {
            return m_msgConfig;
        }
        
        /// <summary>
        /// Rebuilds first when Refresh has marked the cache dirty or it was never built.
        /// </summary>
        public Dictionary<Metadata.Template, int> GetRestrictCache()
        {
            if (m_actionValidationDirty || null == m_actionValidation)
                this.RebuildRestrictCache();
            return m_actionValidation;
        }
    }

    /// <summary>
    /// Runs a single-player action. The constructor copies the prepare, stand, move and end clips
    /// and gfx for the initiator's gender. The end clip goes into acceptorRequiredAnim and the end
    /// gfx into acceptorEndAnim, but both play on the initiator.
    /// </summary>
    abstract class SingleActionTask : NonDanceActionBase
	{
        public SingleActionTask(Player mapObject, Metadata.Template action, Player acceptor)
            : base(mapObject, acceptor)
        {
            singleTemplate = action as Metadata.NonDanceActionSingleTemplate;
            // Any other template type leaves the task already Finished with action type None.
            if (singleTemplate == null)
            {
                state = NonDanceActionState.Finished;
                actionType = NonDanceActionType.None;
                return;
            }
            if (initiator.IsMale())
            {
                this.initiatorRequiredAnim = singleTemplate.prepare_action_boy;
                this.initiatorSecondaryAnim = singleTemplate.stand_action_boy;
                this.initiatorTertiaryAnim = singleTemplate.move_action_boy;
                this.acceptorRequiredAnim = singleTemplate.end_action_boy;

				this.initiatorEndAnim = singleTemplate.prepare_gfx_boy;
                this.initiatorSecondaryEndAnim = singleTemplate.stand_gfx_boy;
                this.initiatorTertiaryEndAnim = singleTemplate.move_gfx_boy;
                this.acceptorEndAnim = singleTemplate.end_gfx_boy;
            }
            else
            {
                this.initiatorRequiredAnim = singleTemplate.prepare_action_girl;
                this.initiatorSecondaryAnim = singleTemplate.stand_action_girl;
                this.initiatorTertiaryAnim = singleTemplate.move_action_girl;
                this.acceptorRequiredAnim = singleTemplate.end_action_girl;

				this.initiatorEndAnim = singleTemplate.prepare_gfx_girl;
                this.initiatorSecondaryEndAnim = singleTemplate.stand_gfx_girl;
                this.initiatorTertiaryEndAnim = singleTemplate.move_gfx_girl;
                this.acceptorEndAnim = singleTemplate.end_gfx_girl;
            }
            this.initiatorTag = singleTemplate.prepare_face_expression;
            this.acceptorTag = singleTemplate.end_face_expression;
            this.vehicleOffset = singleTemplate.move_speed;
            this.state = NonDanceActionState.Waiting;
            this.SetActionId(singleTemplate.id);
        }

        /// <summary>
        /// Plays the prepare clip and face expression. With no clip, or a clip that does not play,
        /// it goes straight to the second state. Otherwise a coroutine calls OnPrepareFinished
        /// after the clip's length, and that call moves on only if the state is still Running, so
        /// an action stopped during the clip is left alone.
        /// </summary>
        protected override void OnUpdate()
		{
            if(string.IsNullOrEmpty(initiatorRequiredAnim))
            { 
                this.state = GetSecondState();
                return; 
            }
			AnimationState current = initiator.PlayClipWithSpeed(initiatorRequiredAnim, 1f);
            initiator.PlayFaceClip(initiatorTag);
			if (null == current)
			{
				this.state = GetSecondState();
				return;
			}
            if (!initiatorEndAnim.IsNullOrEmpty())
                initiator.PlayGfxByName(initiatorEndAnim);
			isComplete = true;
            Game.StartCoroutineInWorld(WaitThenInvoke(current.length, new Action<NonDanceActionBase>(OnPrepareFinished)));
		}

        /// <summary>
        /// Removes the stand and move gfx, then plays the end clip in the same way. A missing or
        /// unplayable clip starts the effects at once; otherwise OnEndFinished starts them after
        /// the clip's length, but only if the state is still Ending.
        /// </summary>
        protected override void OnEnd()
		{
            if (!initiatorSecondaryEndAnim.IsNullOrEmpty())
                initiator.RemoveGfxByName(initiatorSecondaryEndAnim);
            if (!initiatorTertiaryEndAnim.IsNullOrEmpty())
                initiator.RemoveGfxByName(initiatorTertiaryEndAnim);

            if (string.IsNullOrEmpty(acceptorRequiredAnim))
            {
                this.StartEffects();
                return;
            }
			if (canInterrupt)
			{
                initiator.PositionDirty(true);
			}
			AnimationState current = initiator.PlayClipWithSpeed(acceptorRequiredAnim, 1f);
            initiator.PlayFaceClip(acceptorTag);
			if (null == current)
			{
				this.StartEffects();
				return;
			}
            if (!acceptorEndAnim.IsNullOrEmpty())
                initiator.PlayGfxByName(acceptorEndAnim);
			isComplete = true;
            Game.StartCoroutineInWorld(WaitThenInvoke(current.length, new Action<NonDanceActionBase>(OnEndFinished)));
		}

        /// <summary>
        /// Plays the end effect and resets the initiator's position flag, state and action type;
        /// the base cleanup runs last.
        /// </summary>
        protected override void ClearAnimTagsAndNotify()
		{
            DebugLog.AssertCondition(initiator != null);
			this.TryPlayEndEffect();
			initiator.PositionDirty(false);
			this.state = this.GetThirdState();
			this.actionType = NonDanceActionType.None;
			initiator.ClearState();
			initiator.HasBody();
			base.ClearAnimTagsAndNotify();
		}

        /// <summary>
        /// If CanStart fails, the task goes back to Waiting. Otherwise the end and completion flags
        /// are reset before it enters the first state.
        /// </summary>
        protected override void OnBegin()
		{
            if (!this.CanStart())
            {
                this.state = NonDanceActionState.Waiting;
                return;
            }
            this.endHandled = false;
			if (canInterrupt)
			{
                initiator.PositionDirty(true);
			}
			this.isComplete = false;
			this.state = this.GetFirstState();
		}

        /// <summary>
        /// While waiting, loads every non-empty clip and its gfx from the template's gfx path. The
        /// prepare and end clips also load their mapped animation gfx.
        /// </summary>
        protected override void OnWaiting()
		{
            if (!initiatorRequiredAnim.IsNullOrEmpty())
            {
                initiator.PrepareClip(initiatorRequiredAnim);
                AnimationGfxMapper.GetInstance().LoadAnimationGfx(initiator, initiatorRequiredAnim);
                Player.LoadDynamicGfx(initiatorEndAnim, singleTemplate.gfx_path);
            }
            if (!initiatorSecondaryAnim.IsNullOrEmpty())
            {
                initiator.PrepareClip(initiatorSecondaryAnim);
                Player.LoadDynamicGfx(initiatorSecondaryEndAnim, singleTemplate.gfx_path);
            }
            if (!initiatorTertiaryAnim.IsNullOrEmpty())
            {
                initiator.PrepareClip(initiatorTertiaryAnim);
                Player.LoadDynamicGfx(initiatorTertiaryEndAnim, singleTemplate.gfx_path);
            }
            if (!acceptorRequiredAnim.IsNullOrEmpty())
            {
                initiator.PrepareClip(acceptorRequiredAnim);
                AnimationGfxMapper.GetInstance().LoadAnimationGfx(initiator, acceptorRequiredAnim);
                Player.LoadDynamicGfx(acceptorEndAnim, singleTemplate.gfx_path);
            }
		}

        private void OnPrepareFinished(NonDanceActionBase particular)
		{
            if (this.state == NonDanceActionState.Running)
            {
                this.state = this.GetSecondState();
            }
        }

        private void OnEndFinished(NonDanceActionBase particular)
		{
            if (this.state == NonDanceActionState.Ending)
            {
                this.StartEffects();
            }
        }

        protected Metadata.NonDanceActionSingleTemplate singleTemplate;
		 
	}
}
