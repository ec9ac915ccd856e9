/*
 * Shows a touch-rotatable 3D preview of a baby in the baby info UI. SetBabyInfo first reduces a
 * baby detail to a BabyBriefInfo holding stage, identity, inventory and an optional wing item.
 * ShowDemoPlayer then takes a pose and expression from the portrait action template for that stage
 * and builds a DemoBabyContext. BabyDemoUtil turns that context into a CharacterPresenter, dresses
 * it, and in a coroutine spawns it, places it and the FixedCamera by world type, and animates it
 * once assets are loaded. The component keeps one live context in _demoBaby and exposes itself
 * through the static Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using DanceGame;
using Gameplay;
using ActivityControllers;
using ListItems;


class MBBabyInfoUIPlayer : MonoBehaviour
{
    /// <summary>
    /// Identity of one baby as read from its stage info. WingItemId is 0 unless a stage d baby
    /// resolves a wing item, and a positive RepeatCount makes the spawn coroutine hide the ride
    /// model.
    /// </summary>
    public class BabyBasicInfo
    {
        public long BabyId;
        public byte Gender;
        public int WingItemId;
        public int RepeatCount;
    }

    /// <summary>
    /// Stage, identity and equipment snapshot that drives both the avatar build and the portrait
    /// action lookup. Identity is set for stages b, c and d and left null for any other stage.
    /// </summary>
    public class BabyBriefInfo
    {
        public BabyManager.BabyStage BabyPeriod;
        public BabyBasicInfo Identity;
        public RpcDataVector<GInventory> Inventory;

        public BabyBriefInfo()
        {
            BabyPeriod = BabyManager.BabyStage.a;
            Identity = null;
            Inventory = null;
        }

        /// <summary>
        /// Drops identity and inventory but keeps BabyPeriod; the inventory vector is cleared
        /// before its reference is dropped.
        /// </summary>
        public void Reset()
        {
            Identity = null;
            if (null != Inventory)
            {
                Inventory.Clear();
                Inventory = null;
            }
        }
    }

    /// <summary>
    /// The one live preview context. ShowDemoPlayer releases and replaces it; the other destroy
    /// paths release only its presenter, so the context stays assigned with a null DemoPlayer.
    /// </summary>
    private BabyDemoUtil.DemoBabyContext _demoBaby = null;

    #region Property
    public static MBBabyInfoUIPlayer Instance { get; private set; }

    private GameObject _goBabyBreeding = null;
    private GameObject _root;
    #endregion

    /// <summary>
    /// _root is this component's own GameObject; BabyDemoUtil starts its spawn coroutines on a
    /// MonoBehaviour found there.
    /// </summary>
    private void _FindGameObjects()
    {
        _root = gameObject;
    }

    /// <summary>
    /// Whichever instance awoke last becomes Instance; OnDestroy clears it again regardless of
    /// which instance is being destroyed.
    /// </summary>
    void Awake()
    {
        _FindGameObjects();

        Instance = this;
    }

    void OnDestroy()
    {
        Destroy();
    }

    void Destroy()
    {
        Instance = null;

        BabyDemoUtil.DestroyDemoBaby(_demoBaby);
    }

    /// <summary>
    /// Touch rotation is applied each frame only once the spawned model object exists, so input
    /// before the spawn coroutine finishes has no effect.
    /// </summary>
    void Update()
    {
        if (_demoBaby != null && _demoBaby.DemoPlayer != null && _demoBaby.DemoPlayer.ModelObject != null)
        {
            _demoBaby.DemoPlayer.HandleTouchRotation(0.1f, 0.1f, 0.4f, 0.8f);
        }
    }

    #region MB Public Method
    /// <summary>
    /// Releases the presenter at once; the context stays, so PlayAction and Update see no model
    /// until ShowDemoPlayer builds a new one.
    /// </summary>
    public void OnDestryDemoBaby()
    {
        BabyDemoUtil.DestroyDemoBaby(_demoBaby);
    }

    public void CoDestroyDemoBaby()
    {
        Game.StartCoroutineTimeout(_HideDemoPlayer(), 0.5f);
    }

    /// <summary>
    /// Polls each frame until a context with a presenter exists, then releases it, so a destroy
    /// requested just before a preview is built still removes that preview.
    /// </summary>
    IEnumerator _HideDemoPlayer()
    {
        while (_demoBaby == null || _demoBaby.DemoPlayer == null)
        {
            yield return null;
        }
        UnityEngine.Debug.Log("~~~~~~~~~~~~CoDestroyDemoBaby In UIBabyInfo~~~~~");
        BabyDemoUtil.DestroyDemoBaby(_demoBaby);
    }

    /// <summary>
    /// SetBabyInfo must run first: ShowDemoPlayer reads the brief info and action id it stores, and
    /// this path resets the action id to 0.
    /// </summary>
    public void ShowDemoBaby(BabyManager.BabyDetail curBabyDetailData)
    {
        SetBabyInfo(curBabyDetailData);
        ShowDemoPlayer();
    }

    /// <summary>
    /// Switches the running preview to another portrait action without rebuilding it; calls made
    /// without brief info or before the model exists do nothing.
    /// </summary>
    public void PlayAction(int actionID)
    {
        if (_babyBriefInfo == null)
        {
            return;
        }
        if (!_DemoPlayerDone())
        {
            return;
        }
        Metadata.BabyPortraitActionTemplate actionTemplate = _GetActionTemplate(_babyBriefInfo.BabyPeriod, actionID);
        string actionName = actionTemplate.BabyActionName;
        string expressionName = actionTemplate.BabyExpressionName;
        if (_demoBaby != null)
        {
            _demoBaby.DemoPlayer.SetAnimation(actionName);
            _demoBaby.DemoPlayer.PlayFaceExpression(expressionName, 0.1f);
        }
    }

    /// <summary>
    /// Applies a pose only when the preview shows the baby with the given id. An empty pose
    /// restores the idle look: the configured stand action plays looping when no wing template is
    /// current, otherwise the current wing adornment is applied again.
    /// </summary>
    public void PlayBabyPose(string poseName, long babyId)
    {
        if (_demoBaby != null && _demoBaby.BabyInfo.Identity.BabyId == babyId)
        {
            if (!ExtendedString.IsNullOrEmpty(poseName))
            {
                _demoBaby.DemoPlayer.SetAnimation(poseName);
            }
            else
            {
                var wingTemplate = _demoBaby.DemoPlayer.Character().GetCurrentTemplate();
                if (wingTemplate == null)
                {
                    var babyActionConfig = Metadata.Config.Item<Metadata.BabyChildActionConfig>();
                    _demoBaby.DemoPlayer.Character().PlayAnimation(babyActionConfig.stand_action);
                    _demoBaby.DemoPlayer.PlayAnimation(babyActionConfig.stand_action, WrapMode.Loop);
                }
                else
                {
                    _demoBaby.DemoPlayer.ApplyFlyAdornment(wingTemplate, false);
                }
            }
        }
    }
    #endregion



    #region Generate Common Data Method
    /// <summary>
    /// Hands the current context to BabyDemoUtil with this object as root; a null context returns
    /// there without effect.
    /// </summary>
    protected void _ShowDemoPlayer()
    {
        BabyDemoUtil.ShowDemoBabyAt(_demoBaby, _root, true, new Vector3(0.0f, -5.0f, 0.0f));
    }

    private BabyBriefInfo _babyBriefInfo = null;

    /// <summary>
    /// Builds the brief info from a detail. StageInfo is cast to the type matching Stage (b to
    /// GBabyStage2Info, c to GBabyStage3Info, d to GBabyStage4Info), and other stages get no
    /// Identity. A null detail yields null.
    /// </summary>
    private BabyBriefInfo _CreateBabyBriefInfo(BabyManager.BabyDetail babyDetailData)
    {
        if (babyDetailData == null)
            return null;

        BabyBriefInfo bbi = new BabyBriefInfo();

        bbi.BabyPeriod = babyDetailData.Stage;

        switch (babyDetailData.Stage)
        {
            case BabyManager.BabyStage.b:
                GBabyStage2Info gbs2i = babyDetailData.StageInfo as GBabyStage2Info;
                bbi.Identity = new BabyBasicInfo();
                bbi.Identity.BabyId = gbs2i.id;
                bbi.Identity.Gender = gbs2i.gender;
                break;
            case BabyManager.BabyStage.c:
                GBabyStage3Info gbs3i = babyDetailData.StageInfo as GBabyStage3Info;
                bbi.Identity = new BabyBasicInfo();
                bbi.Identity.BabyId = gbs3i.id;
                bbi.Identity.Gender = gbs3i.gender;
                break;
            case BabyManager.BabyStage.d:
                GBabyStage4Info gbs4i = babyDetailData.StageInfo as GBabyStage4Info;
                bbi.Identity = new BabyBasicInfo();
                bbi.Identity.BabyId = gbs4i.id;
                bbi.Identity.Gender = gbs4i.gender;
                bbi.Identity.WingItemId = 0;
                // The wing item is looked up by 1-based talent level and wing index, with each
                // bound checked, so an out-of-range pair leaves WingItemId at 0. For example
                // talent_level 2, wingid 5, unactive_wing 3 reads talentWingItems[1].item_ids[2].
                if (0 < gbs4i.talent_level && 0 < gbs4i.wingid && 0 < gbs4i.unactive_wing)
                {
                    int wingsLv = gbs4i.talent_level - 1;
                    int wingsLvID = gbs4i.unactive_wing - 1;
                    if (wingsLv < BabyManager.BabyConfig2.talentSetting.talentWingItems.Length)
                    {
                        if (wingsLvID < BabyManager.BabyConfig2.talentSetting.talentWingItems[wingsLv].item_ids.Length)
                        {
                            bbi.Identity.WingItemId = BabyManager.BabyConfig2.talentSetting.talentWingItems[wingsLv].item_ids[wingsLvID];
                        }
                    }
                }
                break;
        }

        // The inventory vector is stored as given; a null items field later makes the avatar fall
        // back to default equipment.
        bbi.Inventory = babyDetailData.items;

        return bbi;
    }

    /// <summary>
    /// Public entry: a null detail or one at stage a clears the brief info, and either way the
    /// stored action id becomes 0.
    /// </summary>
    public void SetBabyInfo(BabyManager.BabyDetail curBabyDetailData)
    {
        BabyManager babyService = BabyManager.GetInstance();

        if (curBabyDetailData != null && curBabyDetailData != null && curBabyDetailData.Stage != BabyManager.BabyStage.a)  // To defensive Suprise Error
        {
            BabyBriefInfo bbri = null;
            bbri = _CreateBabyBriefInfo(curBabyDetailData);
            SetBabyInfo(bbri, 0);
        }
        else
        {
            SetBabyInfo(null, 0);
        }
    }

    /// <summary>
    /// Only stores state; nothing is rebuilt until ShowDemoPlayer runs.
    /// </summary>
    protected void SetBabyInfo(BabyBriefInfo babyBriefInfo, int actionID)
    {
        _babyBriefInfo = babyBriefInfo;
        _actionID = actionID;
    }

    /// <summary>
    /// Rebuilds the preview from the stored brief info and action id. It returns before touching
    /// the old preview when there is no brief info or no portrait action template matches, so in
    /// those cases the previous model stays on screen.
    /// </summary>
    protected void ShowDemoPlayer()
    {
        if (_babyBriefInfo == null)
        {
            return;
        }

        Metadata.BabyPortraitActionTemplate actionTemplate = _GetActionTemplate(_babyBriefInfo.BabyPeriod, _actionID);
        if (actionTemplate == null)
        {
            return;
        }

        // The old presenter is released before the new context is built, so the old model is gone
        // before the new one spawns.
        if (_demoBaby != null)
        {
            BabyDemoUtil.DestroyDemoBaby(_demoBaby);
        }
        _demoBaby = null;

        if (_babyBriefInfo != null)
        {
            // The pose starts as the template's action; a wing item that resolves to a fly
            // adornment empties it, and an empty pose means the spawn plays no pose animation.
            string actionName = actionTemplate.BabyActionName;
            // Attached Wings Action
            if (0 < _babyBriefInfo.Identity.WingItemId)
            {
                Metadata.FlyAdornmentTemplate flyAdorn = Metadata.Template.GetValue(_babyBriefInfo.Identity.WingItemId) as Metadata.FlyAdornmentTemplate;
                if (flyAdorn != null)
                {
                    actionName = string.Empty;
                }
            }
            // For stage d, the first fly adornment found in the inventory sets the pose to its
            // stand animation. Gender 0 takes the male actions here, matching the mapping used
            // when building the avatar.
            if (_babyBriefInfo.BabyPeriod == BabyManager.BabyStage.d && _babyBriefInfo.Inventory != null)
            {
                foreach (GInventory inventoryData in _babyBriefInfo.Inventory)
                {
                    Metadata.FlyAdornmentTemplate flyAdorn = Metadata.Template.GetValue(inventoryData.id) as Metadata.FlyAdornmentTemplate;
                    if (flyAdorn != null)
                    {
                        int flyingActionPart = _babyBriefInfo.Identity.Gender == 0 ? flyAdorn.maleFlyActions.standId : flyAdorn.femaleFlyActions.standId;
                        Metadata.AnimationTemplate anim = Metadata.Template.GetValue(flyingActionPart) as Metadata.AnimationTemplate;

                        actionName = anim.name;
                        break;
                    }
                }
            }
            // DemoPlayer stays null here; ShowDemoBabyAt creates the presenter from BabyInfo when
            // the context is shown.
            _demoBaby = new BabyDemoUtil.DemoBabyContext { BabyInfo = _babyBriefInfo, PoseName = actionName, ExpressionName = actionTemplate.BabyExpressionName };
        }
        _ShowDemoPlayer();
    }

    /// <summary>
    /// True only once the presenter has a model object, that is after the spawn step; a context
    /// whose presenter is still loading counts as not done.
    /// </summary>
    private bool _DemoPlayerDone()
    {
        if (_demoBaby == null)
        {
            return false;
        }

        if (_demoBaby.DemoPlayer == null || _demoBaby.DemoPlayer.ModelObject == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Stores the id first so a later ShowDemoPlayer rebuild keeps this action, then applies it to
    /// the live model if there is one.
    /// </summary>
    protected void _UpdateActiveAction(int actionID)
    {
        _actionID = actionID;
        PlayAction(actionID);
    }

    protected int _actionID;
    /// <summary>
    /// Scans the portrait action table for the stage's type and returns the first entry with a
    /// matching ActionID; stage a, any other stage or no match returns null. For example stage c
    /// with action 0 returns the first BabyInfantPortraitActionTemplate whose ActionID is 0.
    /// </summary>
    Metadata.BabyPortraitActionTemplate _GetActionTemplate(BabyManager.BabyStage babyPeriod, int actionid)
    {
        Metadata.BabyPortraitActionTemplate template = null;
        switch (babyPeriod)
        {
            case BabyManager.BabyStage.b:
                foreach (Metadata.BabyCradlePortraitActionTemplate templateItem in Metadata.Template.Items<Metadata.BabyCradlePortraitActionTemplate>())
                {
                    if (templateItem.ActionID == actionid)
                    {
                        template = templateItem;
                        break;
                    }
                }
                break;
            case BabyManager.BabyStage.c:
                foreach (Metadata.BabyInfantPortraitActionTemplate templateItem in Metadata.Template.Items<Metadata.BabyInfantPortraitActionTemplate>())
                {
                    if (templateItem.ActionID == actionid)
                    {
                        template = templateItem;
                        break;
                    }
                }
                break;
            case BabyManager.BabyStage.d:
                foreach (Metadata.BabyChildPortraitActionTemplate templateItem in Metadata.Template.Items<Metadata.BabyChildPortraitActionTemplate>())
                {
                    if (templateItem.ActionID == actionid)
                    {
                        template = templateItem;
                        break;
                    }
                }
                break;
            default:
                break;
        }
        return template;
    }
    #endregion
}

namespace ListItems
{
    /// <summary>
    /// Static helpers that build, dress, spawn, place and release the preview presenter held in a
    /// DemoBabyContext.
    /// </summary>
    class BabyDemoUtil
    {
        /// <summary>
        /// DemoPlayer is null until ShowDemoBabyAt creates it and again after DestroyDemoBaby;
        /// PoseName and ExpressionName are played once the model has loaded.
        /// </summary>
        public class DemoBabyContext
        {
            public CharacterPresenter DemoPlayer;
            public MBBabyInfoUIPlayer.BabyBriefInfo BabyInfo;
            public string PoseName;
            public string ExpressionName;

            /// <summary>
            /// Expects DemoPlayer to be set; DestroyDemoBaby is the variant that tolerates a
            /// missing presenter.
            /// </summary>
            public void Release()
            {
                DemoPlayer.Release();
                DemoPlayer = null;
            }
        }

        


        /// <summary>
        /// Creates the presenter on first use, with gender 0 as male and the age group taken from
        /// the stage (b cradle, c infant, d child, anything else cradle). A presenter that already
        /// exists only gets its gender updated and keeps its age group. Equipment follows: default
        /// equipment without an inventory, otherwise the inventory plus the wing item.
        /// </summary>
        private static void _UpdateDemoPlayer(MBBabyInfoUIPlayer.BabyBriefInfo babyInfo, ref CharacterPresenter demoPlayer)
        {
            Metadata.Gender gender = babyInfo.Identity.Gender == 0 ? Metadata.Gender.Male : Metadata.Gender.Female;
            if (demoPlayer == null)
            {
                AvatarBuilder.AgeGroup ageGroup = AvatarBuilder.AgeGroup.Cradle;
                switch (babyInfo.BabyPeriod)
                {
                    case BabyManager.BabyStage.b:
                        ageGroup = AvatarBuilder.AgeGroup.Cradle;
                        break;
                    case BabyManager.BabyStage.c:
                        ageGroup = AvatarBuilder.AgeGroup.Infant;
                        break;
                    case BabyManager.BabyStage.d:
                        ageGroup = AvatarBuilder.AgeGroup.Child;
                        break;
                    default:
                        break;
                }
                demoPlayer = new CharacterPresenter(new AvatarBuilder(gender, ageGroup), false);
            }
            else
            {
                demoPlayer.Character().CharacterGender(gender);
            }
            if (babyInfo.Inventory == null)
            {
                demoPlayer.Character().ApplyDefaultEquip();
            }
            else
            {
                demoPlayer.Character().LoadInventory(babyInfo.Inventory);
                if (0 < babyInfo.Identity.WingItemId)
                {
                    UnityEngine.Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~wear wings : " + babyInfo.Identity.WingItemId);
                    // The wing is loaded as one extra inventory entry with only its id set, after
                    // the regular inventory.
                    var invItem = new GInventory();
                    invItem.id = babyInfo.Identity.WingItemId;
                    invItem.data = null;
                    demoPlayer.Character().LoadInventoryItem(invItem);
                }
            }
        }

        public static void ReleaseDemoBaby(DemoBabyContext demoBaby)
        {
            demoBaby.Release();
        }

        public static void ShowDemoBaby(DemoBabyContext demoBaby, GameObject root)
        {
            ShowDemoBabyAt(demoBaby, root, false, Vector3.zero);
        }

        /// <summary>
        /// Builds or updates the presenter synchronously and writes it back into the context,
        /// because _UpdateDemoPlayer may replace the reference; spawning and positioning happen
        /// later in a coroutine.
        /// </summary>
        public static void ShowDemoBabyAt(DemoBabyContext demoBaby, GameObject root, bool isNeedSetCameraPos, Vector3 cameraPos)
        {
            if (demoBaby == null)
            {
                return;
            }
            CharacterPresenter demoPlayer = demoBaby.DemoPlayer;
            _UpdateDemoPlayer(demoBaby.BabyInfo, ref demoPlayer);
            demoBaby.DemoPlayer = demoPlayer;

            // The coroutine runs on a MonoBehaviour of the root when one exists and the root is
            // active, or in the world when none exists; an inactive root with a MonoBehaviour
            // starts nothing.
            MonoBehaviour behaviour = root.GetComponent<MonoBehaviour>();
            if (null == behaviour)
            {
                Game.StartCoroutineInWorld(_UpdateDemoPlayerToRoomHelper(demoBaby, root, isNeedSetCameraPos, cameraPos));
            }
            else if (root.active)
            {
                behaviour.StartCoroutine(_UpdateDemoPlayerToRoomHelper(demoBaby, root, isNeedSetCameraPos, cameraPos));
            }
        }

        /// <summary>
        /// Tolerates a null context or presenter; the presenter is released only if it still has a
        /// character, and the context's DemoPlayer is cleared in every case.
        /// </summary>
        public static void DestroyDemoBaby(DemoBabyContext demoBaby)
        {
            if (demoBaby == null)
            {
                return;
            }
            CharacterPresenter demoPlayer = demoBaby.DemoPlayer;
            if (demoPlayer != null)
            {
                if (demoPlayer.Character() != null)
                {
                    demoPlayer.Release();
                }
                demoPlayer = null;
            }
            demoBaby.DemoPlayer = demoPlayer;
        }

        private static IEnumerator _UpdateDemoPlayerToRoom(DemoBabyContext demoBaby, GameObject root, GameObject target)
        {
            return _UpdateDemoPlayerToRoomHelper(demoBaby, root, false, Vector3.zero);
        }

        /// <summary>
        /// Spawn sequence: wait for equipment to load, spawn the model with the pose callback,
        /// place model and camera, align the AI position, wait for the pose clip, then check the
        /// info controller as below before playing the pose and, 0.5 s later, the expression.
        /// </summary>
        private static IEnumerator _UpdateDemoPlayerToRoomHelper(DemoBabyContext demoBaby, GameObject root, bool isNeedSetCameraPos, Vector3 cameraPos)
        {
            if (demoBaby != null)
            {
                MonoBehaviour behaviour = root.GetComponent<MonoBehaviour>();
                if (null == behaviour)
                {
                    yield return Game.StartCoroutineInWorld(_WaitDemoBabyAniLoadDone(demoBaby));
                }
                else if (root.active)
                {
                    yield return behaviour.StartCoroutine(_WaitDemoBabyAniLoadDone(demoBaby));
                }

                // Stops without spawning when the presenter was released meanwhile or a refresh is
                // pending.
                if (demoBaby.DemoPlayer == null || demoBaby.DemoPlayer.Character() == null || demoBaby.DemoPlayer.Character().IsRefreshPending())
                {
                    yield break;
                }
            }

            // Stages b and c spawn with a callback that loops the model's animation and plays the
            // pose if there is one; stage d drops the callback when there is no pose.
            if (demoBaby.BabyInfo.BabyPeriod == BabyManager.BabyStage.b || demoBaby.BabyInfo.BabyPeriod == BabyManager.BabyStage.c)
            {
                CharacterPresenter.Spawn(demoBaby.DemoPlayer, delegate(GameObject model, AvatarBuilder character)
                {
                    model.animation.wrapMode = WrapMode.Loop;
                    if (!ExtendedString.IsNullOrEmpty(demoBaby.PoseName))
                    {
                        character.PlayAnimation(demoBaby.PoseName);
                    }
                });
            }
            else if (demoBaby.BabyInfo.BabyPeriod == BabyManager.BabyStage.d)
            {
                if (ExtendedString.IsNullOrEmpty(demoBaby.PoseName))
                {
                    CharacterPresenter.Spawn(demoBaby.DemoPlayer, null);
                }
                else
                {
                    CharacterPresenter.Spawn(demoBaby.DemoPlayer, delegate(GameObject model, AvatarBuilder character)
                    {
                        model.animation.wrapMode = WrapMode.Loop;
                        if (!ExtendedString.IsNullOrEmpty(demoBaby.PoseName))
                        {
                            character.PlayAnimation(demoBaby.PoseName);
                        }
                    });
                }
            }

            if (0 < demoBaby.BabyInfo.Identity.RepeatCount)
            {
                demoBaby.DemoPlayer.Character().SetRideModelActive(false);
            }

            UnityEngine.Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~SetDemoPlayerAndCamera");
            _SetDemoPlayerAndCamera(demoBaby, isNeedSetCameraPos, cameraPos);

            // The AI position is taken from the model root after placement, so it matches where
            // _SetDemoPlayerAndCamera put the model.
            demoBaby.DemoPlayer.Character().SetAIPosition(demoBaby.DemoPlayer.Character().ModelRoot().transform.position);

            // Waits until the pose clip can be fetched; with an empty pose only the presenter and
            // character have to exist.
            while (demoBaby == null ||
                demoBaby.DemoPlayer == null ||
                demoBaby.DemoPlayer.Character() == null ||
                (!ExtendedString.IsNullOrEmpty(demoBaby.PoseName) && demoBaby.DemoPlayer.Character().GetAnimationClip(demoBaby.PoseName) == null))
            {
                yield return null;
            }

            // 当宝宝详细面板关闭后，销毁宝宝模型
            BabyInfoController babyInfoController = UIControllerManager.GetUIController<BabyInfoController>("UIBabyInfoController");
            // A controller that exists but whose Name() returns false triggers the teardown: the
            // preview is released and the regular demo player is entered, at a fixed forward point
            // in the role creation room or at the local player's position and rotation elsewhere.
            if (babyInfoController != null && !babyInfoController.Name())
            {
                DestroyDemoBaby(demoBaby);
                if (WorldBase.Current().WorldType() == Metadata.WorldType.RoleCreateRoom)
                {
                    DemoBabyManager.EnterDemoPlayer(Vector3.forward, Quaternion.identity);
                }
                else
                {
                    DemoBabyManager.EnterDemoPlayer(LocalPlayer.GetInstance().GetPosition(), ((SceneNode)LocalPlayer.GetInstance()).GetRotation());
                }
                yield break;
            }

            if (!ExtendedString.IsNullOrEmpty(demoBaby.PoseName))
            {
                demoBaby.DemoPlayer.SetAnimation(demoBaby.PoseName);
            }

            // The expression comes 0.5 s after the pose and is skipped if the preview was released
            // during the wait.
            yield return new WaitForSeconds(0.5f);

            if (demoBaby.DemoPlayer != null)
            {
                demoBaby.DemoPlayer.PlayFaceExpression(demoBaby.ExpressionName, 0.1f);
            }
        }

        /// <summary>
        /// Places the model and the FixedCamera object by world type. In world types other than the
        /// two handled, model and camera keep a zero position and identity rotation apart from the
        /// stage d offset.
        /// </summary>
        private static void _SetDemoPlayerAndCamera(DemoBabyContext demoBaby, bool isNeedSetCameraPos, Vector3 cameraPos)
        {
            if (demoBaby == null || demoBaby.DemoPlayer == null)
            {
                return;
            }

            Vector3 demoBabyPosition = Vector3.zero;
            Quaternion demoBabyRotation = Quaternion.identity;
            Vector3 mainCameraPosition = Vector3.zero;
            Quaternion mainCameraRotation = Quaternion.identity;

            // The scene must contain an active object named FixedCamera; GameObject.Find returns
            // null otherwise and reading transform throws.
            Transform fixCamTransform = GameObject.Find("FixedCamera").transform;

            if (WorldBase.Current().WorldType() == Metadata.WorldType.RoleCreateRoom)
            {
                demoBabyPosition = (LocalPlayer.GetInstance().CurrentGender() == Metadata.Gender.Female ? FemaleRoleCreatePosition : RoleCreatePosition);
                demoBabyRotation = (LocalPlayer.GetInstance().CurrentGender() == Metadata.Gender.Female ? FemaleRoleCreateRotation : RoleCreateRotation);
                mainCameraPosition = DemoBabyManager.PlayerCameraPosition;
                mainCameraRotation = DemoBabyManager.PlayerCameraRotation;
            }
            else if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom)
            {
                // The baby faces the world origin from the player's position on the horizontal
                // plane; a player within 0.0001 of the vertical axis through the origin faces +z
                // instead. For example a player at (10, 0, 0) gives lookAtDir (-1, 0, 0).
                demoBabyPosition = LocalPlayer.GetInstance().GetPosition();
                var lookAtDir = Vector3.zero - demoBabyPosition;
                lookAtDir.y = 0.0f;
                if (lookAtDir.magnitude <= 0.0001f)
                    lookAtDir = Vector3.forward;
                else
                    lookAtDir = lookAtDir.normalized;
                demoBabyRotation = Quaternion.FromToRotation(Vector3.forward, lookAtDir);

                // The camera stands 28.24 units from the player toward the origin and 12.05795 up,
                // then turns back toward the baby: yaw is the baby's yaw plus 180 plus an offset,
                // pitch 5.202879 degrees. For the player at (10, 0, 0) the camera sits at about
                // (-18.24, 12.06, 0).
                mainCameraPosition = demoBabyPosition + lookAtDir * 28.24f + Vector3.up * 12.05795f;
                float paddingRatio = 0.3f;
                // With paddingRatio 0.3 the offset is atan(1 - 0.6) = atan(0.4), about 21.8
                // degrees.
                float vertAngleOffset = Mathf.Atan(1 - (paddingRatio * 2.0f)) * Mathf.Rad2Deg;
                mainCameraRotation = Quaternion.Euler(5.202879f, demoBabyRotation.eulerAngles.y + 180.0f + vertAngleOffset, 0.0f);

                demoBabyPosition = demoBabyPosition + new Vector3(0, 7.6f, 0);
            }

            // The 7.6 lift added in the wait room is undone for stage d, so stage d sits at the
            // player's height there and 7.6 below the preset point in the role creation room.
            switch (demoBaby.BabyInfo.BabyPeriod)
            {
                case BabyManager.BabyStage.b:
                    break;
                case BabyManager.BabyStage.c:
                    break;
                case BabyManager.BabyStage.d:
                    demoBabyPosition -= new Vector3(0, 7.6f, 0);
                    break;
                default:
                    break;
            }

            demoBaby.DemoPlayer.Position(demoBabyPosition);
            demoBaby.DemoPlayer.Rotation(demoBabyRotation);
            fixCamTransform.rotation = mainCameraRotation;
            fixCamTransform.position = mainCameraPosition;
        }

        /// <summary>
        /// Yields each frame until the character reports its items ready; it also ends when the
        /// character is gone or a refresh becomes pending, and the caller then checks which case
        /// happened.
        /// </summary>
        private static IEnumerator _WaitDemoBabyAniLoadDone(DemoBabyContext demoBaby)
        {
            if (demoBaby == null)
            {
                yield break;
            }
            CharacterPresenter demoPlayer = demoBaby.DemoPlayer;
            if (demoPlayer == null)
            {
                yield break;
            }
            while (demoPlayer.Character() != null && demoPlayer.Character().AreItemsReady() == false)
            {
                if (demoPlayer.Character().IsRefreshPending())
                {
                    yield break;
                }
                yield return null;
            }
        }
        #region Helper Method
        /// <summary>
        /// Fixed role-creation-room placement read by _SetDemoPlayerAndCamera; the Female variants
        /// are picked when the local player's current gender is female.
        /// </summary>
        public static Quaternion RoleCreateRotation
        {
            get { return Quaternion.Euler(0f, -15f, 0f); }
        }

        public static Vector3 RoleCreatePosition
        {
            get { return new Vector3(549f, 0f, 22f); }
        }

        public static Quaternion FemaleRoleCreateRotation
        {
            get { return Quaternion.Euler(0f, -15f, 0f); }
        }

        public static Vector3 FemaleRoleCreatePosition
        {
            get { return new Vector3(549f, 0f, 22f); }
        }
        #endregion
    }
}
