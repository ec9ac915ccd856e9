/*
 * Runs one tutorial guide step by step through the step array of a PlayerGuideTemplate. Each step
 * is loaded through the StepTemplate setter, which resolves conditioned steps. The step then
 * either highlights scene objects found by path, or waits until its list items are found in
 * ListItemBindingRegistry and builds glitter areas from them. AdvanceStep and
 * TryActiveThisStepGlitter apply the same state-flag and status checks, skipping forward or
 * stepping back, so they can recurse into each other. Highlight objects are kept in
 * waitingForUsedGlitters and recycled on cleanup, and an input block held in a static flag shared
 * by all guides is lifted one second after cleanup.
 */
namespace Gameplay
{
    using DanceGame;
    using ListItems;
    using App.Layout;
    using LANRAREL;
    using Metadata;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using Object = UnityEngine.Object;

    /// <summary>
    /// Base guide whose OnFinish hook is empty; subclasses can override TryStart, Terminate,
    /// IsLastStep and OnFinish.
    /// </summary>
    public class PlayerGuideBase
    {
        /// <summary>
        /// Set true whenever AdvanceStep loads a new step, and false once
        /// AddGlitterToNeedGlitterInfo resolves a glitter area for a list item.
        /// </summary>
        private bool waitingForListGlitter = true;
        public int GuideId;
        protected PlayerGuideTemplate Template;

        /// <summary>
        /// Index into Template.steps. Terminate sets it to -1, and TryStart clamps negative values
        /// back to 0.
        /// </summary>
        protected int StepIndex;
        /// <summary>
        /// Backing field, assigned through the StepTemplate property so that conditioned steps are
        /// resolved first.
        /// </summary>
        private PlayerGuideStep stepTemplate;
        /// <summary>
        /// True while the current step's highlights are active. It decides whether cleanup runs
        /// ForceCleanUsedGlitters or only RemovePreUserGlitter, and it gates MatchesTriggerArea and
        /// HasGlitterArea.
        /// </summary>
        private bool started;
        private ListItemBindingRegistry uiManager;
        /// <summary>
        /// Glitter objects that PlayerGuideManager parents under their targets; RemoveGlitter and
        /// the duplicate check match entries by that parent.
        /// </summary>
        private List<GameObject> waitingForUsedGlitters = new List<GameObject>();
        /// <summary>
        /// While true and the step has NPC words for the player's gender, activation opens the
        /// dialogue instead of the glitters; the dialogue callback clears this flag and retries.
        /// </summary>
        private bool needSayWords = true;

        public PlayerGuideBase(PlayerGuideTemplate pgt)
        {
            this.Template = pgt;
            this.GuideId = pgt.id;
        }

        /// <summary>
        /// Returns false until the step has started. Exact triggers must equal the name, and other
        /// triggers match as substrings, so "Shop" matches "UIRoot/ShopPanel".
        /// </summary>
        public bool MatchesTriggerArea(string TriggerArea)
        {
            if ((this.started && (this.stepTemplate != null)) && (this.stepTemplate.triggerAreas != null))
            {
                foreach (PlayerGuideStep.Trigger trigger in this.stepTemplate.triggerAreas)
                {
                    if (trigger.exactlyMatch)
                    {
                        if (trigger.triggerArea == TriggerArea)
                        {
                            return true;
                        }
                    }
                    else if (TriggerArea.Contains(trigger.triggerArea))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Shared by every guide instance, so a block set by one guide is visible to the delayed
        /// ResumeUIBlock of another.
        /// </summary>
        private static bool isFreeze = false;

        /// <summary>
        /// Applies only when the step's listGlitter names this list. Each id the registry finds
        /// gets glitter info and a registry action. The handler is then invoked once for the first
        /// found id: with ids {5, 9} where only 9 is found, dest becomes 9. Returns whether any id
        /// was found.
        /// </summary>
        public bool ApplyListGlitter(string listName)
        {
            if (this.uiManager == null)
            {
                this.InitUIManager();
            }
            bool found = false;
            if (((this.StepTemplate != null) && (this.StepTemplate.listGlitter != null)) && (this.StepTemplate.listGlitter.listName == listName))
            {
                PlayerGuideStep.ListItemGlitter listGlitter = this.StepTemplate.listGlitter;
                // Male players use ids_boy, and every other gender value uses ids_girl.
                int[] ids = (LocalPlayer.GetInstance().CurrentGender() == Metadata.Gender.Male) ? listGlitter.ids_boy : listGlitter.ids_girl;
                int dest = -1;
                for (int i = 0; i < ids.Length; i++)
                {
                    ListItemProxy entity;
                    if (this.uiManager.TryFindItem(ids[i], listGlitter.listName, out entity, listGlitter.searchType))
                    {
                        if (entity != null)
                        {
                            UIListItemBase itemUI = entity.GetItemUI();
                            if (itemUI != null)
                            {
                                this.AddGlitterToNeedGlitterInfo(entity, itemUI, ids[i]);
                            }
                        }
                        found = true;
                        // dest keeps the first found id in array order, not the last.
                        if (dest < 0)
                        {
                            dest = ids[i];
                        }
                        this.RefreshStepGlitter();
                    }
                }
                if (dest >= 0)
                {
                    this.uiManager.TryInvokeHandler(listGlitter.listName, dest, listGlitter.searchType);
                }
            }
            return found;
        }

        /// <summary>
        /// Builds the step's glitter areas from one list item. Each configured child area that
        /// FindItemChild finds becomes a glitter, or the whole item UI is used when no child areas
        /// are configured. The result replaces the step's glitterAreas, so with several found items
        /// the areas of the last call remain. It then tries to activate the step.
        /// </summary>
        private void AddGlitterToNeedGlitterInfo(ListItemProxy entity, UIListItemBase uiLib, int index)
        {
            if (this.uiManager == null)
            {
                this.InitUIManager();
            }
            if ((this.StepTemplate != null) && (this.StepTemplate.listGlitter != null))
            {
                GameObject gameObject = uiLib.gameObject;
                List<PlayerGuideStep.Glitter> list = new List<PlayerGuideStep.Glitter>();
                if ((this.StepTemplate.listGlitter.glitterAreas != null) && (this.StepTemplate.listGlitter.glitterAreas.Length > 0))
                {
                    for (int i = 0; i < this.StepTemplate.listGlitter.glitterAreas.Length; i++)
                    {
                        GameObject child = ListItemBindingRegistry.Instance().FindItemChild(entity, this.StepTemplate.listGlitter.glitterAreas[i].glitterArea);
                        if (child != null)
                        {
                            PlayerGuideStep.Glitter item = new PlayerGuideStep.Glitter();
                            // Stores a scene path, because TryActiveThisStepGlitter finds its
                            // targets again with GameObject.Find.
                            item.glitterArea = PlayerGuideManager.GetObjectPath(child);
                            item.glitterType = this.StepTemplate.listGlitter.glitterAreas[i].glitterType;
                            list.Add(item);
                            this.waitingForListGlitter = false;
                        }
                    }
                }
                else
                {
                    this.waitingForListGlitter = false;
                    PlayerGuideStep.Glitter itemGlitter = new PlayerGuideStep.Glitter();
                    itemGlitter.glitterArea = PlayerGuideManager.GetObjectPath(gameObject);
                    itemGlitter.glitterType = this.StepTemplate.listGlitter.glitterType;
                    list.Add(itemGlitter);
                }
                // Writes into the shared step object, so HasGlitterArea and later activation calls
                // read these list-derived paths.
                this.StepTemplate.glitterAreas = list.ToArray();
                this.TryActiveThisStepGlitter();
            }
        }

        /// <summary>
        /// Registers a callback under the guide's name for the step's ids. When the registry fires
        /// it, OnStepGlitterChanged clears needSayWords and retries activation. RemoveTrack removes
        /// the callback by the same key.
        /// </summary>
        private void RefreshStepGlitter()
        {
            if (this.uiManager == null)
            {
                this.InitUIManager();
            }
            int[] ids = (LocalPlayer.GetInstance().CurrentGender() == Metadata.Gender.Male) ? this.StepTemplate.listGlitter.ids_boy : this.StepTemplate.listGlitter.ids_girl;
            this.uiManager.AddItemAction(this.Template.name, new ListItemBindingRegistry.ItemActionHandler((data, ui, i) => this.OnStepGlitterChanged(data, true, true)), ids, this.StepTemplate.listGlitter.listName, this.StepTemplate.listGlitter.searchType);
        }

        private void RemoveTrack()
        {
            if (this.uiManager == null)
            {
                this.InitUIManager();
            }
            this.uiManager.RemoveItemAction(this.Template.name);
        }

        /// <summary>
        /// With three steps this is true only at index 2. At StepIndex -1 it is false unless the
        /// template has zero steps.
        /// </summary>
        public virtual bool IsLastStep()
        {
            return (this.Template.steps.Length == (this.StepIndex + 1));
        }

        /// <summary>
        /// Cleans up the highlights if they were shown, then moves to the next step. Past the end
        /// it clears the global guide and returns false. Steps whose flags or pass status already
        /// hold are skipped recursively. A failed required status steps back when canBackward is
        /// set, and otherwise returns false. A list step returns true whether or not an item is
        /// found yet.
        /// </summary>
        public bool AdvanceStep()
        {
            if (this.started)
            {
                this.ForceCleanUsedGlitters();
            }
            // Pre-increment: with 3 steps, advancing from index 2 makes StepIndex 3, which equals
            // Length and ends the guide.
            if (this.Template.steps.Length == (++this.StepIndex))
            {
                PlayerGuideManager.GlobalCurrentGuide = null;
                return false;
            }
            this.waitingForListGlitter = true;
            // The setter can yield null for a conditioned step with no sub-steps, which is why the
            // null check follows.
            this.StepTemplate = this.Template.steps[this.StepIndex];
            this.needSayWords = true;
            if (this.StepTemplate == null)
            {
                return false;
            }
            if (this.StepTemplate.statesNeedCheck != 0L)
            {
                // Bitmask test: flags 0b0110 AND check 0b0100 gives 4, which is greater than 0, so
                // the step is skipped.
                long matchedStates = PlayerGuideManager.Instance().StateFlags & this.StepTemplate.statesNeedCheck;
                if (matchedStates > 0L)
                {
                    return this.AdvanceStep();
                }
            }
            if ((this.StepTemplate.statusNeedForPassStep != null) && PlayerGuideManager2.GetInstance().EvaluateStatus(this.StepTemplate.statusNeedForPassStep))
            {
                return this.AdvanceStep();
            }
            if ((this.StepTemplate.statusNeedForStep != null) && !PlayerGuideManager2.GetInstance().EvaluateStatus(this.StepTemplate.statusNeedForStep))
            {
                if (this.StepTemplate.canBackward)
                {
                    return this.GotoLastStep();
                }
                return false;
            }
            if (this.StepTemplate.listGlitter == null)
            {
                return this.TryActiveThisStepGlitter();
            }
            this.InitUIManager();
            // Drops the previous step's registry action, keyed by guide name, before
            // ApplyListGlitter registers new ones.
            this.RemoveTrack();
            if (this.uiManager != null)
            {
                this.ApplyListGlitter(this.StepTemplate.listGlitter.listName);
            }

            return true;
        }

        /// <summary>
        /// Refuses when the template is closed, when the role was created on or before the no-guide
        /// cutoff, or when another guide is current or running. The global guide is set before
        /// activation. A non-list step returns the activation result, and a list step returns true.
        /// </summary>
        public virtual bool TryStart()
        {
            if (!this.Template.open)
            {
                return false;
            }
            if (SessionController.GetInstance().GetRoleCreateTime() <= PlayerGuideManager.Instance().disableRoleCreateDate)
            {
                Debug.Log("Pass Player Guide Because Create Time early than latest no guide role create time");
                return false;
            }
            if ((PlayerGuideManager.GlobalCurrentGuide != null) && (PlayerGuideManager.GlobalCurrentGuide != this))
            {
                return false;
            }
            if (PlayerGuideManager.Instance().IsGuideRunning() && (PlayerGuideManager.Instance().CurrentGuide != this))
            {
                Debug.Log((("Guide " + this.Template.name) + " has not started because a active guide:" + PlayerGuideManager.Instance().CurrentGuide.Template.name) + " is existed!");
                return false;
            }
            if (this.StepIndex < 0)
            {
                this.StepIndex = 0;
            }
            if (this.StepIndex >= this.Template.steps.Length)
            {
                return false;
            }
            this.StepTemplate = this.Template.steps[this.StepIndex];
            PlayerGuideManager.GlobalCurrentGuide = this;
            this.started = false;
            if (this.StepTemplate.listGlitter == null)
            {
                return this.TryActiveThisStepGlitter();
            }
            this.InitUIManager();
            if (this.uiManager != null)
            {
                this.ApplyListGlitter(this.StepTemplate.listGlitter.listName);
            }
            return true;
        }

        /// <summary>
        /// Clears the global guide and cleans up the highlights. OnFinish runs only when the guide
        /// is on its last step. StepIndex then becomes -1, so a later TryStart starts again from
        /// step 0.
        /// </summary>
        public virtual void Terminate()
        {
            PlayerGuideManager.GlobalCurrentGuide = null;
            if (this.started)
            {
                this.ForceCleanUsedGlitters();
            }
            else
            {
                this.RemovePreUserGlitter();
            }
            if (this.IsLastStep())
            {
                this.OnFinish();
            }
            this.StepIndex = -1;
            this.StepTemplate = null;
            this.needSayWords = true;
        }

        /// <summary>
        /// Does the same cleanup as Terminate but keeps StepIndex and the global guide, so a later
        /// TryStart resumes at the same step.
        /// </summary>
        public void Reset()
        {
            if (this.started)
            {
                this.ForceCleanUsedGlitters();
            }
            else
            {
                this.RemovePreUserGlitter();
            }
            this.StepTemplate = null;
            this.needSayWords = true;
        }

        /// <summary>
        /// Recycles only the first glitter parented under go. NormalDisable is set first so that
        /// its OnDisable does not restart the guide.
        /// </summary>
        public void RemoveGlitter(GameObject go)
        {
            for (int i = 0; i < this.waitingForUsedGlitters.Count; i++)
            {
                GameObject glitter = this.waitingForUsedGlitters[i];
                if (glitter.transform.parent.gameObject == go)
                {
                    this.waitingForUsedGlitters.RemoveAt(i);
                    i--;
                    MBPlayerGuideGlitter component = glitter.GetComponent<MBPlayerGuideGlitter>();
                    component.NormalDisable = true;
                    PlayerGuideManager.Instance().RecycleGlitter(glitter);
                    return;
                }
            }
        }

        /// <summary>
        /// When started, compares exact path strings. When not started, a loaded step with a
        /// positive wakeTemplateID_boy reports true for any name.
        /// </summary>
        public bool HasGlitterArea(string goName)
        {
            if (this.started)
            {
                foreach (PlayerGuideStep.Glitter glitter in this.StepTemplate.glitterAreas)
                {
                    if (goName == glitter.glitterArea)
                        return true;
                }
            }
            else if (this.StepTemplate != null && this.StepTemplate.wakeTemplateID_boy > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Does full cleanup and unloads the step but keeps StepIndex and the global guide.
        /// </summary>
        public void Suspend()
        {
            this.ForceCleanUsedGlitters();
            this.StepTemplate = null;
        }

        protected virtual void OnFinish()
        {
        }

        /// <summary>
        /// Shared callback for registry item actions and the dialogue. It is ignored in the
        /// PlayRoom world, and otherwise retries activation with words suppressed so that the
        /// dialogue is not shown again.
        /// </summary>
        private void OnStepGlitterChanged(object obj, bool isVisible, bool hasVisibleChanged)
        {
            if (hasVisibleChanged && (WorldBase.Current().WorldType() != WorldType.PlayRoom))
            {
                this.needSayWords = false;
                this.TryActiveThisStepGlitter();
            }
        }

        /// <summary>
        /// Main activation. In PlayRoom, steps with glitter areas never activate. After the same
        /// skip and back checks as AdvanceStep, it collects targets found by path, creates a
        /// glitter and a directional glitter for each new target, and sets started.
        /// </summary>
        private bool TryActiveThisStepGlitter()
        {
            if ((WorldBase.Current().WorldType() == WorldType.PlayRoom) && (this.StepTemplate.glitterAreas != null))
            {
                return false;
            }
            if (this.StepTemplate.statesNeedCheck != 0L)
            {
                long matchedStates = PlayerGuideManager.Instance().StateFlags & this.StepTemplate.statesNeedCheck;
                if (matchedStates > 0L)
                {
                    return this.AdvanceStep();
                }
            }
            if ((this.StepTemplate.statusNeedForPassStep != null) && PlayerGuideManager2.GetInstance().EvaluateStatus(this.StepTemplate.statusNeedForPassStep))
            {
                return this.AdvanceStep();
            }
            if ((this.StepTemplate.statusNeedForStep != null) && !PlayerGuideManager2.GetInstance().EvaluateStatus(this.StepTemplate.statusNeedForStep))
            {
                if (this.StepTemplate.canBackward)
                {
                    return this.GotoLastStep();
                }
                return false;
            }
            bool found = false;
            List<KeyValuePair<GameObject, byte>> list = new List<KeyValuePair<GameObject, byte>>();
            bool checkLabel = !ExtendedString.IsNullOrEmpty(this.StepTemplate.checkButtonLabel);
            if (this.StepTemplate.glitterAreas != null)
            {
                foreach (PlayerGuideStep.Glitter glitter in this.StepTemplate.glitterAreas)
                {
                    GameObject go = GameObject.Find(glitter.glitterArea);
                    if (go != null)
                    {
                        BoxCollider component = go.GetComponent<BoxCollider>();
                        // A target whose BoxCollider is disabled is skipped, while a target with
                        // no collider is kept.
                        if ((component != null) && !component.enabled)
                        {
                            continue;
                        }
                        if (checkLabel)
                        {
                            UILabel eUILabel = go.GetComponent<UILabel>();
                            // Uses a UILabel on the target itself if there is one, otherwise the
                            // first UILabel in its children; the text must equal checkButtonLabel
                            // exactly.
                            if (null == eUILabel)
                                eUILabel = go.GetComponentInChildren<UILabel>();
                            DebugLog.Assert(eUILabel != null);

                            if (eUILabel.text != this.StepTemplate.checkButtonLabel)
                            {
                                continue;
                            }
                        }
                        found = true;
                        list.Add(new KeyValuePair<GameObject, byte>(go, glitter.glitterType));
                    }
                }
            }
            else
            {
                // A step without glitter areas counts as found and starts with nothing
                // highlighted.
                found = true;
            }
            // Stays true only if it was already true and the current gender has non-empty words:
            // Female uses npcWords_girl, Male uses npcWords_boy, and other genders have none.
            this.needSayWords = this.needSayWords && ((((LocalPlayer.GetInstance().CurrentGender() == Metadata.Gender.Female) && (this.StepTemplate.npcWords_girl != null)) && (this.StepTemplate.npcWords_girl.Length > 0)) || (((LocalPlayer.GetInstance().CurrentGender() == Metadata.Gender.Male) && (this.StepTemplate.npcWords_boy != null)) && (this.StepTemplate.npcWords_boy.Length > 0)));
            if (found)
            {
                // Shows the dialogue first and creates no glitters. started is still set true
                // below, and glitters appear when the dialogue calls OnStepGlitterChanged.
                if (this.needSayWords)
                {
                    TutorialGuideController uIController = UIControllerManager.GetUIController<TutorialGuideController>("UIPlayerGuideController");
                    uIController.StartGuide(new TutorialGuideController.GuideCallback(this.OnStepGlitterChanged), null, (LocalPlayer.GetInstance().CurrentGender() == Metadata.Gender.Female) ? this.StepTemplate.npcWords_girl : this.StepTemplate.npcWords_boy);
                }
                else
                {
                    foreach (KeyValuePair<GameObject, byte> pair in list)
                    {
                        bool alreadyUsed = false;
                        foreach (GameObject used in this.waitingForUsedGlitters)
                        {
                            // Skips a target that already has one of this guide's glitters as a
                            // child, so retries do not stack duplicates.
                            if ((used != null) && (used.transform.parent == pair.Key.transform))
                            {
                                alreadyUsed = true;
                                break;
                            }
                        }
                        if (!alreadyUsed)
                        {
                            GameObject item = PlayerGuideManager.Instance().GetGlitter(pair.Key, pair.Value);
                            GameObject floatingGlitter = PlayerGuideManager.Instance().GetDirectionalGlitter(pair.Key, pair.Value);
                            // When the manager returns neither glitter, the call fails and started
                            // stays false. Glitters already added for earlier targets remain in
                            // the list.
                            if ((item == null) && (floatingGlitter == null))
                            {
                                started = false;
                                return false;
                            }
                            if (item != null)
                            {
                                this.waitingForUsedGlitters.Add(item);
                            }
                            if (floatingGlitter != null)
                            {
                                this.waitingForUsedGlitters.Add(floatingGlitter);
                            }
                        }
                    }
                }
            }
            this.started = found;
            if (this.started)
            {
                Debug.Log("Guide:" + this.Template.name + " started:" + this.started);
            }
            // Sets the static freeze and disables dialogue input, list dragging and focus change;
            // ForceCleanUsedGlitters undoes this through ResumeUIBlock.
            if (this.started && this.StepTemplate.blockInput)
            {
                IsFreeze = true;
                DialogManager.Instance().SetInputMode(DialogManager.InputMode.Disabled);
                UIList.EnableDrag = (false);
                FocusHelper.DisableFocusChange = (true);
            }
            return this.started;
        }

        /// <summary>
        /// Moves back one step only from an index above 0, and only while the current step allows
        /// it, then activates that step through the same checks.
        /// </summary>
        private bool GotoLastStep()
        {
            if ((this.StepIndex > 0) && this.StepTemplate.canBackward)
            {
                this.StepIndex--;
                this.StepTemplate = this.Template.steps[this.StepIndex];
                this.needSayWords = true;
                return this.TryActiveThisStepGlitter();
            }
            return false;
        }

        /// <summary>
        /// Resolves a conditioned step to the sub-step of its first true condition, resolved
        /// recursively; otherwise it takes the last non-null sub-step, which is not resolved
        /// further. With conditions {A, B}, steps {s0, s1, s2} and only B true, the result is s1;
        /// with none true, it is s2. Other steps pass through unchanged.
        /// </summary>
        private PlayerGuideStep AnalysePlayerGuideStep(PlayerGuideStep pgStep)
        {
            if (pgStep is PlayerGuideConditionedStep)
            {
                PlayerGuideConditionedStep conditionedStep = pgStep as PlayerGuideConditionedStep;
                if ((conditionedStep.steps == null) || (conditionedStep.steps.Length == 0))
                {
                    return null;
                }
                for (int i = 0; i < conditionedStep.conditions.Length; i++)
                {
                    if ((conditionedStep.steps.Length > i) && (conditionedStep.steps[i] != null))
                    {
                        if (PlayerGuideManager2.GetInstance().EvaluateStatus(conditionedStep.conditions[i]) && (conditionedStep.steps.Length > i))
                        {
                            if (conditionedStep.steps[i] != null)
                            {
                                return this.AnalysePlayerGuideStep(conditionedStep.steps[i]);
                            }
                        }
                    }
                }
                for (int j = conditionedStep.steps.Length - 1; j >= 0; j--)
                {
                    if (conditionedStep.steps[j] != null)
                    {
                        return conditionedStep.steps[j];
                    }
                }
                // Reached only when every sub-step is null; the conditioned step itself is then
                // returned.
                Debug.Log(string.Concat(new object[] { "ERROR:PlayerGuideBase Should not be here, conditioned step for ", this.Template.id, " is not valid! maybe step ", this.StepIndex }));
            }
            return pgStep;
        }

        /// <summary>
        /// Sends the guide id with the current index, or the index minus one when skip is set, so
        /// index 3 is sent as 2. Nothing is sent while StepIndex is negative.
        /// </summary>
        public void SendProgress(bool skip)
        {
            if ((this.Template != null) && (this.StepIndex >= 0))
            {
                PlayerGuide protocol = new PlayerGuide();
                protocol.guide_id = this.Template.id;
                protocol.step_id = skip ? (this.StepIndex - 1) : this.StepIndex;
                Debug.Log("Send PlayerGuide:" + protocol.guide_id + "," + protocol.step_id);
                ProtocolSender.SendCommand(protocol);
            }
        }

        /// <summary>
        /// Clears started and restarts the tutorial controller routine if words were pending. It
        /// recycles glitters, drops the registry action, lifts the freeze flag and schedules input
        /// to be restored.
        /// </summary>
        private void ForceCleanUsedGlitters()
        {
            this.started = false;
            if (this.needSayWords)
            {
                TutorialGuideController uIController = UIControllerManager.GetUIController<TutorialGuideController>("UIPlayerGuideController");
                uIController.StartRoutine();
            }
            this.RemovePreUserGlitter();
            this.RemoveTrack();
            IsFreeze = false;
            Game.StartCoroutine(this.ResumeUIBlock());
        }

        private static bool IsFreeze
        {
            get { return isFreeze; }
            set { isFreeze = value; }
        }

        /// <summary>
        /// Waits one second and restores input only if no step set the freeze again in the
        /// meantime.
        /// </summary>
        private IEnumerator ResumeUIBlock()
        {
            yield return new WaitForSeconds(1f);
            if (!IsFreeze)
            {
                DialogManager.Instance().SetInputMode(DialogManager.InputMode.Enabled);
                UIList.EnableDrag = (true);
                FocusHelper.DisableFocusChange = (false);
            }
        }

        /// <summary>
        /// Marks glitters as normally disabled without recycling them, so deactivating them does
        /// not restart the guide.
        /// </summary>
        public void DisableGlitters()
        {
            for (int i = 0; i != this.waitingForUsedGlitters.Count; i++)
            {
                if (this.waitingForUsedGlitters[i] != null)
                {
                    MBPlayerGuideGlitter component = this.waitingForUsedGlitters[i].GetComponent<MBPlayerGuideGlitter>();
                    if (component != null)
                    {
                        component.NormalDisable = true;
                    }
                }
            }
        }

        /// <summary>
        /// For each glitter, sets its parent's layer tree to "UI1", detaches it and recycles it.
        /// Null entries are skipped, and the list is cleared afterwards.
        /// </summary>
        private void RemovePreUserGlitter()
        {
            for (int i = 0; i != this.waitingForUsedGlitters.Count; i++)
            {
                if (this.waitingForUsedGlitters[i] != null)
                {
                    MBPlayerGuideGlitter component = this.waitingForUsedGlitters[i].GetComponent<MBPlayerGuideGlitter>();
                    if (component != null)
                    {
                        component.NormalDisable = true;
                    }
                    ExtendedGameObject.SetLayerRecursively(this.waitingForUsedGlitters[i].transform.parent.gameObject, LayerMask.NameToLayer("UI1"));
                    this.waitingForUsedGlitters[i].transform.parent = null;
                    PlayerGuideManager.Instance().RecycleGlitter(this.waitingForUsedGlitters[i]);
                }
            }
            this.waitingForUsedGlitters.Clear();
        }

        private void InitUIManager()
        {
            this.uiManager = ListItemBindingRegistry.Instance();
        }

        public int GetStepIndex()
        {
            return this.StepIndex;
        }

        /// <summary>
        /// Assigning a conditioned step stores its resolved sub-step, or null when it has no
        /// sub-steps.
        /// </summary>
        private PlayerGuideStep StepTemplate
        {
            get { return this.stepTemplate; }
            set { this.stepTemplate = this.AnalysePlayerGuideStep(value); }
        }
    }
}
