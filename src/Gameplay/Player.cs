/*
 * Represents one avatar in the scene by wrapping an AvatarBuilder model and adding bone
 * attachments, pooled effects, name and club titles, side shadows, beat-timed clips, walking and
 * paired actions on top of it. GetGameObject returns the builder's model root and is null until a
 * model is loaded, so most members check it first. EnterWorldFull loads that model for a world
 * type, saving mall, selection and action state beforehand. It then rebuilds the animation
 * controller and title and restores that state. UpdateTick must be driven every frame for idle
 * actions and blinking. Static tables hold per-gender effect pools shared by all players, while
 * per-player arrays track the live instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Metadata;
using Gameplay;
using DanceGame;
using App.Layout;
using ListItems;
using LANRAREL;
using Activities;
using ActivityControllers;

namespace Gameplay
{
	public class Player : SceneNode, DanceGame.AvatarBase, IAttachable
	{
		/// <summary>
		/// Snapshot filled by SaveInteractionState and RecordInteraction before EnterWorldFull
		/// replaces the model, so mall entry, selection and an interrupted action can be put back
		/// afterwards.
		/// </summary>
		private class InteractionState
		{
			public int actionId;

			public Player initiator;

			public Player acceptor;

			public NonDanceActionManager.ActionCreateMode createMode;

			public bool mallPending;

			public bool inMall;

			public bool wasSelected;
		}

		/// <summary>
		/// Slots read by GetFlyPoseClip; each one picks a different animation id from the current
		/// fly actions.
		/// </summary>
		public enum AnimationSlot
		{
			ScenePose = 0,
			SceneToVote = 1,
			VotePose = 2,
			FlyToNormal = 3,
			NormalToFly = 4
		}

		/// <summary>
		/// Bit flags kept in visibilityFlags: value 1 drives the body renderers and 2 the title
		/// objects, so All is 1 | 2 = 3.
		/// </summary>
		public enum VisibilityFlag
		{
			Body = 1,
			Title = 2,
			All = 3,
			Dancing = All,
			c = Body
		}

		public delegate void AnimationPlayedHandler(Player player, AnimationState state);

		public delegate void PlacementCallback();

		/// <summary>
		/// Added to the neck bone's y in TrackedPosition and used as the y of the initial
		/// nameOffset.
		/// </summary>
		protected const float HeadOffsetHeight = 4.8f;

		public const string StandClip = "stand";

		public const string WalkClip = "walk";

		public static string DefaultClip = "default";

		public static string FearClip = "fear";

		public static string GrinClip = "grin";

		public static string HelplessClip = "helpless";

		public static string PitifulClip = "pitful";

		public static string SadClip = "sad";

		public static string SurprisedClip = "surprised";

		public static string WinkClip = "wink";

		/// <summary>
		/// Units per second used only by WalkToRoutine; WalkBlockedRoutine uses MoveSpeed()
		/// instead.
		/// </summary>
		public static float WalkSpeed = 8f;

		private bool isHidden;

		/// <summary>
		/// Bone name to transform, filled lazily by FindBone so a bone is searched in the hierarchy
		/// again only after its cached transform is gone.
		/// </summary>
		private Dictionary<string, Transform> boneCache = new Dictionary<string, Transform>();

		/// <summary>
		/// Per bone, the targets linked through AttachToBone, so DetachAllFromBones can reach every
		/// one of them.
		/// </summary>
		private Dictionary<Transform, List<Transform>> boneAttachments = new Dictionary<Transform, List<Transform>>();

		/// <summary>
		/// Pool built from a stripped body clone in CreateShadowModel; every side shadow is an
		/// instance taken from it.
		/// </summary>
		private EffectPool shadowPool;

		private AvatarBuilder shadowCharacter;

		private Transform bipTransform;

		private Transform spineTransform;

		private Transform headNubTransform;

		private Transform headTransform;

		private global::UnityEngine.Renderer[] renderers;

		protected short currentRank;

		protected short titleRank;

		protected byte shapeFlags;

		protected long stamp;

		/// <summary>
		/// Effects registered by name and shared by all players; the same names key each player's
		/// namedGfx.
		/// </summary>
		private static Dictionary<string, EffectPool> dynamicGfxPrefabs = new Dictionary<string, EffectPool>();

		/// <summary>
		/// Per-gender effect pools indexed by (int)PlayerGfxType, filled by LoadGfxConfig and
		/// chosen per player in SelectGfxPrefabs.
		/// </summary>
		private static EffectPool[] femaleGfxPrefabs = new EffectPool[23];

		private static EffectPool[] maleGfxPrefabs = new EffectPool[23];

		/// <summary>
		/// Refers to one of the two static gender tables, assigned the first time an effect is
		/// needed.
		/// </summary>
		private EffectPool[] gfxPrefabs;

		/// <summary>
		/// Live instance per PlayerGfxType slot, null when nothing is shown; an instance may be
		/// shared with other players through MBMultiplePlayerGfx.
		/// </summary>
		private GameObject[] activeGfx = new GameObject[23];

		private Dictionary<string, GameObject> namedGfx = new Dictionary<string, GameObject>();

		/// <summary>
		/// Stand clip in use before mall entry, put back by ExitMall.
		/// </summary>
		private string savedStandClip;

		private string shopAnimClip;

		private bool inMall;

		protected bool mallPending;

		private bool levelUpPending;

		protected Player bindParent;

		protected NonDanceActionBase activeState;

		protected Player childPlayer;

		private NonDanceActionMsgConfig actionMsgConfig = NonDanceActionManager.Instance().GetMsgConfig();

		private Vector3 savedColliderSize;

		private Vector3 savedColliderCenter;

		private InteractionState interactionState = new InteractionState();

		/// <summary>
		/// clipSyncSerial counts SyncBeatClipRoutine runs and clipSyncCurrent holds the newest, so
		/// only the latest run restores position and pose.
		/// </summary>
		private int clipSyncSerial;

		private int clipSyncCurrent;

		private static Material sideShadowMaterial;

		private static Color sideShadowColor = Color.black;

		private GameObject[] sideShadows;

		/// <summary>
		/// Starts at 3 so body and title both count as visible until SetVisibilityFlags changes
		/// them.
		/// </summary>
		private int visibilityFlags = 3;

		private TextureLoader clubBadgeTexture;

		private GameObject shortNameLabelObject;

		private GameObject clubIconObject;

		protected GameObject nameTitleObject;

		protected GameObject clubInfoObject;

		protected GameObject clubBadgeObject;

		protected GameObject headRingObject;

		protected GameObject titleRoot;

		private AnimationPlayedHandler animationPlayed;

		/// <summary>
		/// Negative until the first UpdateTick, which only starts the timer.
		/// </summary>
		private float lastBlinkTime = -1f;

		private float blinkInterval = 2f;

		private float lastIdleTime = -1f;

		private float idleInterval;

		private bool positionDirty;

		public bool[] EnabledFlags;

		private string defaultStandClip;

		private string defaultWalkClip;

		public string currentStandClip;

		public string currentWalkClip;

		/// <summary>
		/// Layer mask for the capsule cast in WalkBlockedRoutine, rebuilt by the constructor as
		/// every layer except Player and Ground.
		/// </summary>
		private static int obstacleMask;

		protected Gender gender = Gender.Both;

		protected string displayName = Defaults.InvalidString;

		protected Color nameColor = Color.white;

		/// <summary>
		/// Three ids packed as high &lt;&lt; 16 | mid &lt;&lt; 8 | low and read or written through
		/// HighId, MidId and LowId.
		/// </summary>
		protected int packedIds = Defaults.MaxInt;

		protected Vector3 savedPosition = Defaults.MaxVector;

		/// <summary>
		/// Head-follow position shared by TrackedPosition and SyncPosition; starts at
		/// Defaults.MaxVector.
		/// </summary>
		protected Vector3 trackedPosition = Defaults.MaxVector;

		protected short displayLevel = 1;

		protected bool isReady;

		protected long clubId;

		protected sbyte clubTitleKind;

		protected string clubTitleName;

		protected sbyte clubBadgeLevel;

		protected string clubIconName;

		protected Vector3 nameOffset = new Vector3(0f, HeadOffsetHeight, 0f);

		protected AvatarBuilder characterController;

		protected CharacterPresenter profile;

		protected Vector2 nameSize = Vector2.zero;

		protected bool flagged;

		protected byte actionFlags;

		protected PlayerRole sceneKind;

		private int vipLevel;

		private long savedRoomId;

		protected Vector3 mainOffset = Defaults.MaxVector;

		private Vector3 baseOffset = Defaults.MaxVector;

		/// <summary>
		/// Maps a VIP privilege index to the chosen entry in that privilege's per-gender value
		/// array; ApplyVipSettings clamps the entries into range.
		/// </summary>
		private Dictionary<int, int> vipChoices = new Dictionary<int, int>();

		private AvatarBuilder.MountType mountType;

		protected BabyController boneRig;

		private MBFaceExpression faceExpression;

		private AnimationController rig;

		private bool nameHidden;

		private float moveSpeed;

		private GameObject footShadow;

		private Vector3 altOffset;

		private bool movementLocked;

		private string extraClipName;

		private string extraClipAltName;

		private DanceRole actionContext;

		private static VIPConfig vipConfig = Config.Item<VIPConfig>();

		private static ClubConfig clubConfig = Config.Item<ClubConfig>();

		private static IdleActionGroupList idleConfig = Config.Item<IdleActionGroupList>();

		/// <summary>
		/// Sets default and current walk and stand clips and a speed of 16 before the name and
		/// gender are stored.
		/// </summary>
		public Player(string name, Gender gender, PlayerRole sceneKind)
		{
			this.defaultWalkClip = "walk";
			this.defaultStandClip = "stand";
			this.CurrentWalkClipName("walk");
			this.CurrentStandClipName("stand");
			this.MoveSpeed(16f);
			this.sceneKind = sceneKind;
			// Each layer index shifts a 1 into its bit and the result is inverted, so the mask
			// keeps every layer except players and the ground; every instance computes the same
			// static value.
			obstacleMask = (1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Ground"));
			obstacleMask = ~obstacleMask;
			this.vipLevel = 0;
			this.displayName = name;
			this.CurrentGender(gender);
		}

		/// <summary>
		/// Adds the handler only if that delegate isn't already in the invocation list, so
		/// registering twice won't make ScheduleBeatClip fire it twice.
		/// </summary>
		public void AddAnimationPlayed(AnimationPlayedHandler handler)
		{
			if (this.animationPlayed == null)
			{
				this.animationPlayed += handler;
				return;
			}
			Delegate[] invocationList = this.animationPlayed.GetInvocationList();
			for (int i = 0; i < invocationList.Length; i++)
			{
				if (invocationList[i] == (Delegate)handler)
				{
					return;
				}
			}
			this.animationPlayed += handler;
		}

		public void RemoveAnimationPlayed(AnimationPlayedHandler handler)
		{
			this.animationPlayed -= handler;
		}

		/// <summary>
		/// Guarded by isHidden so a second Hide can't overwrite the material colours saved by the
		/// first.
		/// </summary>
		public void Hide()
		{
			if (this.isHidden)
			{
				return;
			}
			if (this.characterController != null)
			{
				this.characterController.SaveMaterialColors();
			}
			NGUITools.SetActive(this.TitleRoot(), false);
			this.isHidden = true;
		}

		public void Show()
		{
			if (!this.isHidden)
			{
				return;
			}
			if (this.characterController != null)
			{
				this.characterController.RestoreMaterialColors();
			}
			// The local player's title stays inactive; only other players get theirs back on Show.
			if (!(this is LocalPlayer))
			{
				NGUITools.SetActive(this.TitleRoot(), true);
			}
			this.isHidden = false;
		}

		public bool IsHidden
		{
			get
			{
				return this.isHidden;
			}
		}

		public void AttachToBone(string boneName, Transform target, XYZBool positionMask, XYZBool rotationMask)
		{
			this.AttachToBone(boneName, target, positionMask, rotationMask, false, 0f);
		}

		/// <summary>
		/// Finds the bone by name, records the target in that bone's list and links it through
		/// tp_BoneLinker; nothing happens when the bone isn't found.
		/// </summary>
		public void AttachToBone(string boneName, Transform target, XYZBool positionMask, XYZBool rotationMask, bool keepOffset, float delay)
		{
			Transform bone = this.FindBone(boneName);
			if (null == bone)
			{
				return;
			}
			List<Transform> list = this.GetAttachmentList(bone);
			if (list == null)
			{
				return;
			}
			list.Add(target);
			this.LinkToBone(bone, target, positionMask, rotationMask, keepOffset, delay);
		}

		/// <summary>
		/// Removes the target from the bone's list and destroys the tp_ObjectLinker component on
		/// it.
		/// </summary>
		public void DetachFromBone(string boneName, Transform target)
		{
			Transform bone = this.FindBone(boneName);
			if (null == bone)
			{
				return;
			}
			List<Transform> list = this.GetAttachmentList(bone);
			if (list == null)
			{
				return;
			}
			list.Remove(target);
			tp_ObjectLinker component = target.gameObject.GetComponent<tp_ObjectLinker>();
			UnityEngine.Object.Destroy(component);
		}

		/// <summary>
		/// Destroys the tp_ObjectLinker on every recorded target and then forgets all the lists.
		/// </summary>
		public void DetachAllFromBones()
		{
			foreach (List<Transform> list in this.boneAttachments.Values)
			{
				foreach (Transform current in list)
				{
					tp_ObjectLinker component = current.gameObject.GetComponent<tp_ObjectLinker>();
					UnityEngine.Object.Destroy(component);
				}
			}
			this.boneAttachments.Clear();
		}

		/// <summary>
		/// Returns the bone's list, creating and storing an empty one on first use.
		/// </summary>
		private List<Transform> GetAttachmentList(Transform bone)
		{
			List<Transform> result = null;
			if (!this.boneAttachments.ContainsKey(bone))
			{
				result = new List<Transform>();
				this.boneAttachments.Add(bone, result);
			}
			else
			{
				result = this.boneAttachments[bone];
			}
			return result;
		}

		/// <summary>
		/// Unity's == null is also true for a destroyed transform, so a stale cache entry makes the
		/// bone get searched again.
		/// </summary>
		private Transform FindBone(string boneName)
		{
			Transform transform = null;
			this.boneCache.TryGetValue(boneName, out transform);
			if (null == transform)
			{
				transform = ExtendedTransform.GetChildByName(this.GetTransform(), boneName);
				if (null == transform)
				{
					DebugLog.Log("bone is null, boneName={0}, Transform={1}", new object[]
					{
						boneName,
						this.GetTransform()
					});
					return null;
				}
				// The key may still hold a destroyed transform; it is removed first because Add
				// would throw on a duplicate key.
				this.boneCache.Remove(boneName);
				this.boneCache.Add(boneName, transform);
			}
			return transform;
		}

		private void LinkToBone(Transform bone, Transform target, XYZBool positionMask, XYZBool rotationMask, bool keepOffset, float delay)
		{
			tp_BoneLinker._AttachToBone(bone, target, positionMask, rotationMask, keepOffset, delay);
		}

		/// <summary>
		/// Rebuilds the shadow template only when the pool, the clone or its model root is missing;
		/// later calls just take an instance from the pool.
		/// </summary>
		public GameObject CreateShadowModel()
		{
			if (this.shadowPool == null || this.shadowCharacter == null || null == this.shadowCharacter.ModelRoot())
			{
				if (this.shadowCharacter != null)
				{
					this.shadowCharacter.ClearModel();
				}
				// The clone carries the body only and is loaded for the current world type.
				this.shadowCharacter = this.characterController.CloneBodyOnly();
				this.shadowCharacter.LoadWorldModel(WorldBase.Current().WorldType());
				GameObject gameObject = this.shadowCharacter.ModelRoot();
				if (null != this.GetGameObject())
				{
					global::UnityEngine.Animation animation = this.GetGameObject().animation;
					global::UnityEngine.Animation shadowAnimation = gameObject.animation;
					// Copies every clip and the playback settings from the live model, so
					// ApplyShadowAt can pose the shadow using the same clip names.
					foreach (AnimationState animationState in animation)
					{
						shadowAnimation.AddClip(animationState.clip, animationState.name);
					}
					shadowAnimation.wrapMode = animation.wrapMode;
					shadowAnimation.playAutomatically = animation.playAutomatically;
					shadowAnimation.animatePhysics = animation.animatePhysics;
					shadowAnimation.cullingType = animation.cullingType;
				}
				// Under every top-level child except bip, all children are destroyed, keeping the
				// skeleton.
				foreach (Transform transform in gameObject.transform)
				{
					if (!(transform.name == "bip"))
					{
						foreach (Transform transform2 in transform)
						{
							UnityEngine.Object.DestroyImmediate(transform2.gameObject);
						}
					}
				}
				// Scripts are destroyed immediately so none are carried into pooled instances.
				MonoBehaviour[] componentsInChildren = gameObject.GetComponentsInChildren<MonoBehaviour>();
				ExtendedEnumerable.ForEach<MonoBehaviour>(componentsInChildren, new Action<MonoBehaviour>(DestroyBehaviour));
				if (this.shadowPool != null)
				{
					this.shadowPool.Free();
				}
				this.shadowPool = EffectPool.Create(gameObject);
				// The template stays inactive; only instances taken from the pool are used.
				ExtendedGameObject.SetActiveDeeply(gameObject, false);
			}
			// HideShadowObject runs as the creation callback and hides each instance from the
			// hierarchy view.
			return this.shadowPool.Create(new Action<GameObject>(this.HideShadowObject));
		}

		/// <summary>
		/// Returns a shadow instance to the shadow pool; ignored while no pool exists.
		/// </summary>
		public void ApplyGfxTo(GameObject shadow)
		{
			if (this.shadowPool != null)
			{
				this.shadowPool.Recycle(shadow);
			}
		}

		private void HideShadowObject(GameObject shadow)
		{
			if (null != shadow)
			{
				shadow.hideFlags = HideFlags.HideInHierarchy;
			}
		}

		/// <summary>
		/// Re-queries all child renderers on each call while the model exists; otherwise returns
		/// the last array, which is null before any successful query.
		/// </summary>
		public global::UnityEngine.Renderer[] GetRenderers()
		{
			if (null != this.GetGameObject())
			{
				this.renderers = this.GetGameObject().GetComponentsInChildren<global::UnityEngine.Renderer>();
			}
			return this.renderers;
		}

		/// <summary>
		/// Yields every material of every renderer lazily; Renderer.materials returns per-renderer
		/// instances, so edits affect only this avatar.
		/// </summary>
		public IEnumerable<Material> GetMaterials()
		{
			global::UnityEngine.Renderer[] allRenderers = this.GetRenderers();
			for (int i = 0; i < allRenderers.Length; i++)
			{
				Material[] materials = allRenderers[i].materials;
				for (int j = 0; j < materials.Length; j++)
				{
					yield return materials[j];
				}
			}
		}

		/// <summary>
		/// bip is looked up once among the direct children and cached; the assert logs when the
		/// model has none.
		/// </summary>
		public Transform BipTransform
		{
			get
			{
				if (null != this.bipTransform)
				{
					return this.bipTransform;
				}
				Transform transform = this.GetTransform();
				if (null == transform)
				{
					return null;
				}
				this.bipTransform = transform.Find("bip");
				DebugLog.AssertConditionFormatted(null != this.bipTransform, "_bipTransform should not be null", new object[0]);
				return this.bipTransform;
			}
		}

		/// <summary>
		/// Searches the whole hierarchy for bip_Spine once and caches it; returns null while no
		/// model is loaded.
		/// </summary>
		public Transform SpineTransform()
		{
			if (null != this.spineTransform)
			{
				return this.spineTransform;
			}
			Transform transform = this.GetTransform();
			if (null == transform)
			{
				return null;
			}
			this.spineTransform = ExtendedTransform.GetChildByName(transform, "bip_Spine");
			return this.spineTransform;
		}

		/// <summary>
		/// Same lazy lookup and cache as SpineTransform, for bip_HeadNub.
		/// </summary>
		public Transform HeadNubTransform()
		{
			if (null != this.headNubTransform)
			{
				return this.headNubTransform;
			}
			Transform transform = this.GetTransform();
			if (null == transform)
			{
				return null;
			}
			this.headNubTransform = ExtendedTransform.GetChildByName(transform, "bip_HeadNub");
			return this.headNubTransform;
		}

		/// <summary>
		/// Same lazy lookup and cache as SpineTransform, for bip_Head.
		/// </summary>
		public Transform HeadTransform()
		{
			if (null != this.headTransform)
			{
				return this.headTransform;
			}
			Transform transform = this.GetTransform();
			if (null == transform)
			{
				return null;
			}
			this.headTransform = ExtendedTransform.GetChildByName(transform, "bip_Head");
			return this.headTransform;
		}

		/// <summary>
		/// Rebuilds the whole title; the setters of values shown in it call this.
		/// </summary>
		protected void RefreshNameTitle()
		{
			this.RefreshTitleFor(this.GetId());
		}

		public short CurrentRank()
		{
			return this.currentRank;
		}

		public void CurrentRank(short value)
		{
			this.currentRank = value;
		}

		public short TitleRank()
		{
			return this.titleRank;
		}

		/// <summary>
		/// The title rank picks the ring picture in UpdateNameTitle, so the title is rebuilt.
		/// </summary>
		public void TitleRank(short value)
		{
			this.titleRank = value;
			this.RefreshNameTitle();
		}

		public byte ShapeFlags()
		{
			return this.shapeFlags;
		}

		/// <summary>
		/// Bit value 1 of shapeFlags, together with a titleRank above 0, turns on the head ring in
		/// UpdateNameTitle.
		/// </summary>
		public void ShapeFlags(byte value)
		{
			this.shapeFlags = value;
			this.RefreshNameTitle();
		}

		public long Stamp()
		{
			return this.stamp;
		}

		public void Stamp(long value)
		{
			this.stamp = value;
		}

		/// <summary>
		/// Returns false without playing when there is no face component or the name is empty;
		/// otherwise returns what MBFaceExpression.Play returns.
		/// </summary>
		public bool PlayFaceClip(string clipName)
		{
			return !(null == this.FaceExpression()) && !string.IsNullOrEmpty(clipName) && this.FaceExpression().Play(clipName, 0.2f);
		}

		public void StartBlink()
		{
			Game.StartCoroutine(this.BlinkRoutine());
		}

		/// <summary>
		/// Plays the wink clip, waits 0.2 seconds, then returns the face to the default clip.
		/// </summary>
		private IEnumerator BlinkRoutine()
		{
			this.PlayFaceClip(WinkClip);
			yield return new UnityEngine.WaitForSeconds(0.2f);
			this.PlayFaceClip(DefaultClip);
		}

		public MBFaceExpression FaceExpression()
		{
			return this.faceExpression;
		}

		public void FaceExpression(MBFaceExpression value)
		{
			this.faceExpression = value;
		}

		/// <summary>
		/// Fly actions supply stand, walk and speed; when they can't be applied, the VIP stand and
		/// walk choices are used and speed is set to 20.
		/// </summary>
		public void EnsureFlyPose()
		{
			if (!this.ApplyFlyActions())
			{
				this.ApplyVipSettings();
				this.MoveSpeed(20f);
			}
		}

		/// <summary>
		/// Speed is set from the fly actions even when a template lookup then fails and false is
		/// returned.
		/// </summary>
		public bool ApplyFlyActions()
		{
			if (this.ActiveController() == null)
			{
				return false;
			}
			Metadata.FlyAdornmentTemplate.FlyActions flyActions = this.ActiveController().GetCurrentActions();
			if (flyActions == null)
			{
				return false;
			}
			this.MoveSpeed(flyActions.speed);
			AnimationTemplate standTemplate = Metadata.Template.GetValue(flyActions.standId) as AnimationTemplate;
			AnimationTemplate walkTemplate = Metadata.Template.GetValue(flyActions.walkId) as AnimationTemplate;
			if (standTemplate != null && walkTemplate != null)
			{
				// Through the DefaultStandClip and DefaultWalkClip setters, the current clips
				// switch too when they were still the old defaults.
				this.DefaultStandClip = standTemplate.name;
				this.DefaultWalkClip = walkTemplate.name;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns an empty string when there is no controller, no fly actions or no matching
		/// animation template.
		/// </summary>
		public string GetFlyPoseClip(Player.AnimationSlot slot)
		{
			if (this.ActiveController() == null)
			{
				return string.Empty;
			}
			Metadata.FlyAdornmentTemplate.FlyActions flyActions = this.ActiveController().GetCurrentActions();
			if (flyActions == null)
			{
				return string.Empty;
			}
			string result = string.Empty;
			AnimationTemplate animationTemplate = null;
			switch (slot)
			{
			case Player.AnimationSlot.ScenePose:
				animationTemplate = (Metadata.Template.GetValue(flyActions.poseId_Scene) as AnimationTemplate);
				break;
			case Player.AnimationSlot.SceneToVote:
				animationTemplate = (Metadata.Template.GetValue(flyActions.linkId_SceneToVote) as AnimationTemplate);
				break;
			case Player.AnimationSlot.VotePose:
				animationTemplate = (Metadata.Template.GetValue(flyActions.poseId_Vote) as AnimationTemplate);
				break;
			case Player.AnimationSlot.FlyToNormal:
				animationTemplate = (Metadata.Template.GetValue(flyActions.flyToNormalLinkId) as AnimationTemplate);
				break;
			case Player.AnimationSlot.NormalToFly:
				animationTemplate = (Metadata.Template.GetValue(flyActions.normalToFlyLinkId) as AnimationTemplate);
				break;
			}
			if (animationTemplate != null)
			{
				result = animationTemplate.name;
			}
			return result;
		}

		/// <summary>
		/// While the body is hidden, showing is handed to a coroutine that waits for the Body flag;
		/// otherwise the gendered pool for the type creates an instance.
		/// </summary>
		public void ShowGfx(PlayerGfxType type)
		{
			if (!this.HasVisibilityFlag(Player.VisibilityFlag.Body))
			{
				Game.StartCoroutine(this.WaitForBodyAndShowGfx(type));
				return;
			}
			if (this.gfxPrefabs == null)
			{
				this.SelectGfxPrefabs();
			}
			if (this.gfxPrefabs == null)
			{
				return;
			}
			int index = (int)type;
			if (this.gfxPrefabs[index] == null)
			{
				return;
			}
			GameObject gameObject = this.gfxPrefabs[index].Create(null);
			if (null != gameObject)
			{
				// Effects carrying a tp_BoneLinker get this player as target; others are parented
				// to the model root at zero offset.
				tp_BoneLinker component = gameObject.GetComponent<tp_BoneLinker>();
				if (component == null)
				{
					gameObject.transform.parent = this.GetGameObject().transform;
					gameObject.transform.localPosition = Vector3.zero;
					gameObject.transform.localRotation = Quaternion.identity;
				}
				else
				{
					component.TargetPlayer = this;
				}
				this.activeGfx[index] = gameObject;
			}
		}

		/// <summary>
		/// Coroutine that shows an effect for the given number of seconds and then hides it.
		/// </summary>
		public IEnumerator FlashGfx(PlayerGfxType type, float time)
		{
			this.ShowGfx(type);
			yield return new WaitForSeconds(time);
			this.HideGfx(type);
		}

		/// <summary>
		/// With no source, a new instance is created at the world position; with a source, that
		/// player's live instance is reused.
		/// </summary>
		public void ShowGfxAt(PlayerGfxType type, Vector3 position, Player source)
		{
			if (this.gfxPrefabs == null)
			{
				this.SelectGfxPrefabs();
			}
			if (this.gfxPrefabs == null)
			{
				return;
			}
			int index = (int)type;
			GameObject gameObject;
			if (source == null)
			{
				if (this.gfxPrefabs[index] != null)
				{
					gameObject = this.gfxPrefabs[index].Create(delegate(GameObject obj)
					{
						obj.transform.position = position;
					});
				}
				else
				{
					gameObject = null;
				}
			}
			else
			{
				gameObject = source.activeGfx[index];
			}
			if (null != gameObject)
			{
				MBMultiplePlayerGfx mBMultiplePlayerGfx = gameObject.GetComponent<MBMultiplePlayerGfx>();
				if (mBMultiplePlayerGfx == null)
				{
					mBMultiplePlayerGfx = gameObject.AddComponent<MBMultiplePlayerGfx>();
				}
				// Each player showing the shared effect adds one to its count; HideGfx removes one
				// and destroys the effect only when none remain.
				mBMultiplePlayerGfx.AddPlayer();
				this.activeGfx[index] = gameObject;
			}
		}

		/// <summary>
		/// A shared effect goes back to the pool only after the last player releases it; this
		/// player's slot is cleared either way.
		/// </summary>
		public void HideGfx(PlayerGfxType type)
		{
			int index = (int)type;
			if (this.activeGfx[index] == null)
			{
				return;
			}
			MBMultiplePlayerGfx component = this.activeGfx[index].GetComponent<MBMultiplePlayerGfx>();
			if (component != null)
			{
				component.RemovePlayer();
				if (component.IsAllPlayerRemoved())
				{
					GameObjectExtensionDestroyByPool.DestroyByPool(this.activeGfx[index]);
				}
				this.activeGfx[index] = null;
			}
			else
			{
				// Effects parented to the model are detached first, so returning them to the pool
				// doesn't leave them under this player.
				if (this.activeGfx[index].GetComponent<tp_BoneLinker>() == null)
				{
					this.activeGfx[index].transform.parent = null;
				}
				GameObjectExtensionDestroyByPool.DestroyByPool(this.activeGfx[index]);
				this.activeGfx[index] = null;
			}
		}

		/// <summary>
		/// Same steps as HideGfx, but objects are destroyed at once instead of being returned to
		/// the pool.
		/// </summary>
		public void DestroyGfxImmediate(PlayerGfxType type)
		{
			int index = (int)type;
			if (this.activeGfx[index] == null)
			{
				return;
			}
			MBMultiplePlayerGfx component = this.activeGfx[index].GetComponent<MBMultiplePlayerGfx>();
			if (component != null)
			{
				component.RemovePlayer();
				if (component.IsAllPlayerRemoved())
				{
					UnityEngine.Object.DestroyImmediate(this.activeGfx[index]);
				}
				this.activeGfx[index] = null;
			}
			else
			{
				if (this.activeGfx[index].GetComponent<tp_BoneLinker>() == null)
				{
					this.activeGfx[index].transform.parent = null;
				}
				UnityEngine.Object.DestroyImmediate(this.activeGfx[index]);
				this.activeGfx[index] = null;
			}
		}

		/// <summary>
		/// Count is a sentinel of PlayerGfxType, not a slot, so it is skipped.
		/// </summary>
		private void RemoveAllGfx()
		{
			foreach (PlayerGfxType type in Enum.GetValues(typeof(PlayerGfxType)))
			{
				if (type != PlayerGfxType.Count)
				{
					this.HideGfx(type);
				}
			}
			// A named effect is removed for every registered name, whether or not this player
			// shows it; RemoveGfxByName only writes namedGfx, so enumerating these keys is
			// unaffected.
			foreach (string name in dynamicGfxPrefabs.Keys)
			{
				this.RemoveGfxByName(name);
			}
		}

		/// <summary>
		/// Static form so it can be passed as an Action&lt;Player&gt; callback that runs after an
		/// action.
		/// </summary>
		public static void StartMallEntryFor(Player player)
		{
			player.mallPending = true;
			Game.StartCoroutine(player.MallEntryRoutine());
		}

		public void BeginMallEntry()
		{
			this.mallPending = true;
			Game.StartCoroutine(this.MallEntryRoutine());
		}

		/// <summary>
		/// Restores the selection highlight only if the local player still has this player
		/// selected.
		/// </summary>
		public static void ShowGfxIfSelected(Player player)
		{
			if (LocalPlayer.GetInstance().SelectedPlayer() == player)
			{
				player.ShowGfx(PlayerGfxType.PlayerSelected);
			}
		}

		/// <summary>
		/// Waits for the model; then, unless already in the mall, either defers until the current
		/// action ends or starts the shop clip and switches the stand clip to it.
		/// </summary>
		public IEnumerator MallEntryRoutine()
		{
			while (this.GetGameObject() == null)
			{
				yield return null;
			}
			if (!this.inMall)
			{
				if (this.IsBusy())
				{
					// The deferred entry checks mallPending again, so an ExitMall in between
					// cancels it.
					this.AddArrivalCallback(delegate(Player player)
					{
						if (this.IsMallPending())
						{
							StartMallEntryFor(player);
						}
					});
					yield break;
				}
				if (this.gfxPrefabs == null)
				{
					this.SelectGfxPrefabs();
				}
				if (ExtendedString.IsNullOrEmpty(this.shopAnimClip))
				{
					this.LoadShopAnimation();
				}
				this.characterController.PlayAnimation(this.shopAnimClip);
				// Waits until a controller exists and has a state for the shop clip, which can
				// take frames after PlayAnimation.
				while (this.Rig() == null || this.Rig()[this.shopAnimClip] == null)
				{
					yield return null;
				}
				// Checked again after the wait, since ExitMall or another routine may have run in
				// the meantime.
				if (this.IsMallPending() && !this.inMall)
				{
					this.inMall = true;
					// The previous stand clip is saved for ExitMall, and the vehicle stays hidden
					// while in the mall.
					this.savedStandClip = this.CurrentStandClipName();
					this.CurrentStandClipName(this.shopAnimClip);
					this.ShowGfx(PlayerGfxType.Shop);
					this.ActiveController().SetEquipVisible(EquipType.Vehicle, false);
					DebugLog.Log("{0} EnterMallGfx", new object[]
					{
						this.DisplayName()
					});
				}
			}
		}

		/// <summary>
		/// Clears the pending flag first. While busy, the player keeps its mall state and only
		/// removes StartMallEntryFor from the arrival callbacks.
		/// </summary>
		public void ExitMall()
		{
			this.mallPending = false;
			if (this.inMall)
			{
				if (this.IsBusy())
				{
					this.RemoveArrivalCallback(new Action<Player>(StartMallEntryFor));
					return;
				}
				this.inMall = false;
				this.CurrentStandClipName(this.savedStandClip);
				this.HideGfx(PlayerGfxType.Shop);
				this.ActiveController().SetEquipVisible(EquipType.Vehicle, true);
				DebugLog.Log("{0} LeaveMallGfx", new object[]
				{
					this.DisplayName()
				});
			}
		}

		/// <summary>
		/// Downloads {gfxPath}/{name}.unity3d and registers its main asset; empty or already
		/// registered names are skipped. For name spark and path gfx the URL is gfx/spark.unity3d.
		/// </summary>
		public static void LoadDynamicGfx(string name, string gfxPath)
		{
			if (!ExtendedString.IsNullOrEmpty(name) && !IsGfxRegistered(name))
			{
				string url = string.Format("{0}/{1}.unity3d", gfxPath, name);
				Game.TryDownloadAssetBundle(url, new Action<WebItem>(delegate(WebItem web)
				{
					// Checked again because another request for the same name may have registered
					// it while this one was downloading.
					if (IsGfxRegistered(name))
					{
						return;
					}
					// The using block disposes the web item once its asset has been taken.
					using (web)
					{
						if (web.assetBundle != null)
						{
							RegisterGfx(name, (GameObject)web.assetBundle.mainAsset);
						}
					}
				}));
			}
		}

		/// <summary>
		/// Coroutine form of LoadDynamicGfx, so a caller can wait for the download with yield.
		/// </summary>
		public static IEnumerator DownloadGfxRoutine(string gfx, string gfxPath)
		{
			if (!ExtendedString.IsNullOrEmpty(gfx) && !IsGfxRegistered(gfx))
			{
				string url = string.Format("{0}/{1}.unity3d", gfxPath, gfx);
				yield return Game.TryDownloadAssetBundle(url, new Action<WebItem>(delegate(WebItem web)
				{
					if (IsGfxRegistered(gfx))
					{
						return;
					}
					using (web)
					{
						if (web.assetBundle != null)
						{
							RegisterGfx(gfx, (GameObject)web.assetBundle.mainAsset);
						}
					}
				}));
			}
		}

		/// <summary>
		/// Wraps the prefab in a new pool, replacing any pool already stored under that name.
		/// </summary>
		public static void RegisterGfx(string name, GameObject prefab)
		{
			DebugLog.Log("AddDynamicGfx: name " + prefab.name, new object[0]);
			dynamicGfxPrefabs[name] = EffectPool.Create(prefab);
		}

		public static bool IsGfxRegistered(string name)
		{
			return dynamicGfxPrefabs.ContainsKey(name);
		}

		public static void PlayGfxFor(Player player, string name)
		{
			player.PlayGfxByName(name);
		}

		/// <summary>
		/// Creates an instance from the named shared pool, attaches it as ShowGfx does and
		/// remembers it in namedGfx. Returns false when the name isn't registered or creation
		/// fails.
		/// </summary>
		public bool PlayGfxByName(string name)
		{
			EffectPool pool = ExtendedIDictionary.Get<string, EffectPool>(dynamicGfxPrefabs, name);
			if (pool == null)
			{
				DebugLog.LogError("no {0} gfx", new object[]
				{
					name
				});
				return false;
			}
			GameObject gameObject = pool.Create(null);
			if (null != gameObject)
			{
				tp_BoneLinker component = gameObject.GetComponent<tp_BoneLinker>();
				if (component == null)
				{
					gameObject.transform.parent = this.GetGameObject().transform;
					gameObject.transform.localPosition = Vector3.zero;
					gameObject.transform.localRotation = Quaternion.identity;
				}
				else
				{
					component.TargetPlayer = this;
				}
				this.namedGfx[name] = gameObject;
				return true;
			}
			DebugLog.Log("name: {0} null", new object[]
			{
				name
			});
			return false;
		}

		/// <summary>
		/// Returns the instance to its pool and keeps the key with a null value, which HasNamedGfx
		/// treats as absent.
		/// </summary>
		public void RemoveGfxByName(string name)
		{
			GameObject gameObject = ExtendedIDictionary.Get<string, GameObject>(this.namedGfx, name);
			if (null == gameObject)
			{
				return;
			}
			if (gameObject.GetComponent<tp_BoneLinker>() == null)
			{
				gameObject.transform.parent = null;
			}
			GameObjectExtensionDestroyByPool.DestroyByPool(gameObject);
			this.namedGfx[name] = null;
		}

		/// <summary>
		/// Creates pools only for slots still empty, so loading a config twice keeps the pools from
		/// the first load; index i of each config array becomes PlayerGfxType slot i.
		/// </summary>
		public static void LoadGfxConfig(MBPlayerGfxConfig config)
		{
			if (null == config)
			{
				return;
			}
			for (int i = 0; i != config.MaleGfxItems.Length; i++)
			{
				if (null != config.MaleGfxItems[i] && maleGfxPrefabs[i] == null)
				{
					maleGfxPrefabs[i] = EffectPool.Create(config.MaleGfxItems[i]);
				}
			}
			for (int j = 0; j != config.FemaleGfxItems.Length; j++)
			{
				if (null != config.FemaleGfxItems[j] && femaleGfxPrefabs[j] == null)
				{
					femaleGfxPrefabs[j] = EffectPool.Create(config.FemaleGfxItems[j]);
				}
			}
		}

		/// <summary>
		/// Frees every pool in both gender tables and empties the slots; each player's gfxPrefabs
		/// refers to these same arrays, so it sees the empty slots.
		/// </summary>
		public static void ReleaseAllGfx()
		{
			for (int i = 0; i < maleGfxPrefabs.Length; i++)
			{
				if (maleGfxPrefabs[i] != null)
				{
					maleGfxPrefabs[i].Free();
				}
				maleGfxPrefabs[i] = null;
			}
			for (int j = 0; j < femaleGfxPrefabs.Length; j++)
			{
				if (femaleGfxPrefabs[j] != null)
				{
					femaleGfxPrefabs[j].Free();
				}
				femaleGfxPrefabs[j] = null;
			}
		}

		public void MarkLevelUp()
		{
			this.levelUpPending = true;
		}

		/// <summary>
		/// For PlayerRole.c the effect plays only in WaitRoom with a visible body, or in
		/// RoleCreateRoom once the hall page's stage model exists. Otherwise it returns with the
		/// flag still set, so a later call can retry. For other roles the flag is cleared even when
		/// the effect couldn't be shown.
		/// </summary>
		public void PlayLevelUpIfReady()
		{
			if (!this.levelUpPending)
			{
				return;
			}
			if (this.SceneKind() == PlayerRole.c)
			{
				switch (WorldBase.Current().WorldType())
				{
				case Metadata.WorldType.WaitRoom:
					if (null == this.GetGameObject() || !this.HasVisibilityFlag(Player.VisibilityFlag.Body))
					{
						return;
					}
					break;
				case Metadata.WorldType.RoleCreateRoom:
				{
					HallRoomPage page = UIControllerManager.GetUIController<HallRoomPage>("UIWaitHallController");
					if (page == null || null == page.CurrentStage().ModelObject())
					{
						return;
					}
					break;
				}
				default:
					return;
				}
				// FlashGfx keeps the level-up effect for 4 seconds.
				Game.StartCoroutine(this.FlashGfx(PlayerGfxType.PlayerLevelUp, 4f));
			}
			else if (null != this.GetGameObject() && this.HasVisibilityFlag(Player.VisibilityFlag.Body))
			{
				Game.StartCoroutine(this.FlashGfx(PlayerGfxType.PlayerLevelUp, 4f));
			}
			this.levelUpPending = false;
		}

		/// <summary>
		/// Any gender other than Male uses the female table.
		/// </summary>
		private void SelectGfxPrefabs()
		{
			this.gfxPrefabs = ((this.CurrentGender() == Gender.Male) ? maleGfxPrefabs : femaleGfxPrefabs);
		}

		/// <summary>
		/// Takes the boy or girl clip from the ShopAnimation config by gender and prepares it;
		/// shopAnimClip stays empty without that config.
		/// </summary>
		private void LoadShopAnimation()
		{
			ShopAnimation shopAnimation = Config.Item<ShopAnimation>();
			if (shopAnimation != null)
			{
				this.shopAnimClip = ((this.CurrentGender() == Gender.Male) ? shopAnimation.boy_anim : shopAnimation.girl_anim);
				this.PrepareClip(this.shopAnimClip);
			}
		}

		/// <summary>
		/// After the wait the effect is shown only if the world is still PlayRoom.
		/// </summary>
		private IEnumerator WaitForBodyAndShowGfx(PlayerGfxType type)
		{
			while (!this.HasVisibilityFlag(Player.VisibilityFlag.Body))
			{
				yield return null;
			}
			if (WorldBase.Current().WorldType() == Metadata.WorldType.PlayRoom)
			{
				this.ShowGfx(type);
			}
		}

		public bool HasGfx(PlayerGfxType type)
		{
			return null != this.activeGfx[(int)type];
		}

		public bool HasNamedGfx(string name)
		{
			return this.namedGfx.ContainsKey(name) && this.namedGfx[name] != null;
		}

		/// <summary>
		/// Runs before the model is replaced: records the mall flags and the selection, clears the
		/// selection and leaves the mall, so the mall clip and effect aren't carried into the new
		/// model.
		/// </summary>
		private void SaveInteractionState()
		{
			this.interactionState.mallPending = this.mallPending;
			this.interactionState.inMall = this.inMall;
			if (LocalPlayer.GetInstance().SelectedPlayer() == this)
			{
				LocalPlayer.GetInstance().SetSelectedPlayer(null);
				this.interactionState.wasSelected = true;
			}
			else
			{
				this.interactionState.wasSelected = false;
			}
			this.ExitMall();
		}

		/// <summary>
		/// Mall entry restarts only for roles other than PlayerRole.c; a previous selection is set
		/// again.
		/// </summary>
		private void RestoreInteractionState()
		{
			if (this.interactionState.mallPending && this.SceneKind() != PlayerRole.c)
			{
				this.BeginMallEntry();
			}
			if (this.interactionState.wasSelected)
			{
				LocalPlayer.GetInstance().SetSelectedPlayer(this);
			}
		}

		/// <summary>
		/// Returns the shared dictionary itself, so changes made through it affect every player.
		/// </summary>
		public static Dictionary<string, EffectPool> RegisteredGfxs()
		{
			return dynamicGfxPrefabs;
		}

		public static EffectPool[] MaleGfxPrefabs()
		{
			return femaleGfxPrefabs;
		}

		public static EffectPool[] FemaleGfxPrefabs()
		{
			return maleGfxPrefabs;
		}

		public bool IsMallPending()
		{
			return this.mallPending;
		}

		/// <summary>
		/// Ends any current action, leaves the mall, removes every effect and clears the hidden
		/// flag; force isn't read here.
		/// </summary>
		public void ResetPlayer(bool force)
		{
			this.SetControlEnabled(true, false);
			this.ExitMall();
			this.RemoveAllGfx();
			this.isHidden = false;
		}

		/// <summary>
		/// Virtual so subclasses can release more; the base only resets.
		/// </summary>
		public virtual void Release()
		{
			this.ResetPlayer(true);
		}

		/// <summary>
		/// Looks up the template and, through GetClipState, starts its clip once at speed 1; null
		/// when the id isn't an animation template.
		/// </summary>
		public AnimationState GetAnimationState(int templateId)
		{
			AnimationTemplate animationTemplate = Metadata.Template.GetValue(templateId) as AnimationTemplate;
			if (animationTemplate != null)
			{
				return this.GetClipState(animationTemplate.name);
			}
			return null;
		}

		/// <summary>
		/// Despite its name, this plays the clip once at speed 1 through PlayClipAt and returns its
		/// state.
		/// </summary>
		public AnimationState GetClipState(string clipName)
		{
			return this.PlayClipWithSpeed(clipName, 1f);
		}

		public AnimationState PlayClipWithSpeed(string clipName, float speed)
		{
			return this.PlayClipAt(clipName, speed, WrapMode.Once);
		}

		/// <summary>
		/// Queues the clip at speed 1 after the current one completes, with a 0.3 fade. Returns
		/// false when the clip can't be prepared, the controller is detached or no state exists.
		/// </summary>
		public bool PlayClip(string clipName, WrapMode wrapMode)
		{
			if (!this.PrepareClip(clipName))
			{
				return false;
			}
			if (this.Rig().IsDetached)
			{
				return false;
			}
			AnimationState animationState = this.Rig()[clipName];
			if (null == animationState)
			{
				return false;
			}
			animationState.speed = 1f;
			animationState.wrapMode = wrapMode;
			return this.Rig().CrossFadeWithQueue(clipName, 0.3f, PlayMode.StopSameLayer, true, QueueMode.CompleteOthers);
		}

		/// <summary>
		/// Plays the first clip once, then queues the second with a 0.5 fade to follow it. Both get
		/// the same speed, and only the second gets the given wrap mode. Returns the second state,
		/// or null when either clip is missing.
		/// </summary>
		public AnimationState CrossFadeClips(string firstClip, string secondClip, float speed, WrapMode wrapMode)
		{
			if (string.IsNullOrEmpty(firstClip) || string.IsNullOrEmpty(secondClip) || this.characterController == null || this.Rig() == null || this.Rig().IsDetached)
			{
				return null;
			}
			this.characterController.PlayAnimation(firstClip);
			this.characterController.PlayAnimation(secondClip);
			if (this.Rig().IsDetached)
			{
				return null;
			}
			AnimationState animationState = this.Rig()[firstClip];
			AnimationState animationState2 = this.Rig()[secondClip];
			if (null == animationState || null == animationState2)
			{
				return null;
			}
			animationState.speed = speed;
			animationState.wrapMode = WrapMode.Once;
			animationState2.speed = speed;
			animationState2.wrapMode = wrapMode;
			this.Rig().CrossFadeClip(firstClip);
			this.Rig().CrossFadeWithQueue(secondClip, 0.5f, PlayMode.StopSameLayer, true, QueueMode.CompleteOthers);
			return animationState2;
		}

		/// <summary>
		/// Prepares the clip, sets its speed and wrap mode and cross-fades to it straight away.
		/// </summary>
		public AnimationState PlayClipAt(string clipName, float speed, WrapMode wrapMode)
		{
			if (!this.PrepareClip(clipName))
			{
				return null;
			}
			if (this.Rig().IsDetached)
			{
				return null;
			}
			AnimationState animationState = this.Rig()[clipName];
			if (null == animationState)
			{
				return null;
			}
			animationState.speed = speed;
			animationState.wrapMode = wrapMode;
			this.Rig().CrossFadeClip(clipName);
			return animationState;
		}

		/// <summary>
		/// Same as PlayClipAt, but fade length, play mode and queue options go to
		/// CrossFadeWithQueue.
		/// </summary>
		public AnimationState PlayClipQueued(string clipName, float speed, WrapMode wrapMode, float fadeLength, PlayMode playMode, bool queued, QueueMode queueMode)
		{
			if (!this.PrepareClip(clipName))
			{
				return null;
			}
			if (this.Rig().IsDetached)
			{
				return null;
			}
			AnimationState animationState = this.Rig()[clipName];
			if (null == animationState)
			{
				return null;
			}
			animationState.speed = speed;
			animationState.wrapMode = wrapMode;
			this.Rig().CrossFadeWithQueue(clipName, fadeLength, playMode, queued, queueMode);
			return animationState;
		}

		/// <summary>
		/// Ends this player's current action, and the target's too when mode is 1, then creates the
		/// new action. Only mode 1 involves the target's mall state and selection highlight.
		/// </summary>
		public void StartInteraction(int actionId, int mode, Player target, bool restricted)
		{
			this.SetControlEnabled(true, false);
			if (mode == 1)
			{
				target.SetControlEnabled(true, false);
			}
			this.activeState = NonDanceActionManager.Instance().CreateAction(actionId, mode, this, target);
			if (this.activeState != null)
			{
				this.activeState.isRestricted = restricted;
				// A pending mall entry is cancelled now and restarted by the initiator callback
				// that the action calls later.
				if (this.IsMallPending())
				{
					this.ExitMall();
					this.activeState.AddInitiatorCallback(new Action<Player>(StartMallEntryFor));
				}
				if (mode == 1)
				{
					if (target.IsMallPending())
					{
						target.ExitMall();
						this.activeState.AddAcceptorCallback(new Action<Player>(StartMallEntryFor));
					}
					// When the local player has the partner selected, the highlight is hidden
					// during the action and brought back by ShowGfxIfSelected.
					LocalPlayer localPlayer = this as LocalPlayer;
					if (localPlayer != null && localPlayer.SelectedPlayer() == target)
					{
						target.HideGfx(PlayerGfxType.PlayerSelected);
						this.activeState.AddAcceptorCallback(new Action<Player>(ShowGfxIfSelected));
					}
					localPlayer = (target as LocalPlayer);
					if (localPlayer != null && localPlayer.SelectedPlayer() == this)
					{
						this.HideGfx(PlayerGfxType.PlayerSelected);
						this.activeState.AddInitiatorCallback(new Action<Player>(ShowGfxIfSelected));
					}
				}
			}
		}

		public bool IsMainPlayerBusy()
		{
			return LocalPlayer.GetInstance().IsBusy();
		}

		public bool IsFollowing()
		{
			return this.activeState != null && this.activeState is InteractionActionBase;
		}

		/// <summary>
		/// A bound player counts as busy for as long as it has a bind parent, even with no action
		/// of its own.
		/// </summary>
		public bool IsBusy()
		{
			return (this.activeState != null && !this.activeState.IsFinished()) || this.HasBindParent();
		}

		public bool IsIdleState()
		{
			// True only when an action exists and is in state None; no action gives false.
			return this.activeState != null && this.activeState.State() == NonDanceActionState.None;
		}

		/// <summary>
		/// Ends this player's action, or else the bind parent's. For the local player bound to a
		/// parent, an InteractionActionBase still in state None is ended locally. Any other parent
		/// state calls SendRoomActionEnd(0) instead.
		/// </summary>
		public void SetControlEnabled(bool enable, bool isLocal)
		{
			if (this.activeState != null)
			{
				this.activeState.EndAction(enable, isLocal);
			}
			else if (this.bindParent != null && this.bindParent.activeState != null)
			{
				if (isLocal && this == LocalPlayer.GetInstance())
				{
					NonDanceActionBase parentState = this.bindParent.ActiveState();
					if (parentState is InteractionActionBase && parentState.State() == NonDanceActionState.None)
					{
						this.bindParent.activeState.EndAction(true, isLocal);
					}
					else
					{
						NonDanceActionManager.SendRoomActionEnd(0);
					}
				}
				else
				{
					this.bindParent.activeState.EndAction(enable, isLocal);
				}
			}
		}

		/// <summary>
		/// Callbacks go to this player's action as initiator, or to the parent's as acceptor; they
		/// are dropped when neither action exists.
		/// </summary>
		public void AddArrivalCallback(Action<Player> callback)
		{
			if (this.activeState != null)
			{
				this.activeState.AddInitiatorCallback(callback);
			}
			else if (this.bindParent != null && this.bindParent.activeState != null)
			{
				this.bindParent.activeState.AddAcceptorCallback(callback);
			}
		}

		public void RemoveArrivalCallback(Action<Player> callback)
		{
			if (this.activeState != null)
			{
				this.activeState.RemoveInitiatorCallback(callback);
			}
			else if (this.bindParent != null && this.bindParent.activeState != null)
			{
				this.bindParent.activeState.RemoveAcceptorCallback(callback);
			}
		}

		public void ClearState()
		{
			this.activeState = null;
		}

		private bool HasBindParent()
		{
			return this.bindParent != null;
		}

		/// <summary>
		/// For the local player with a model, also disables the movement motor, makes the collider
		/// a trigger and the rigidbody kinematic, so it stops moving and colliding on its own.
		/// </summary>
		public void BindTo(Player parent)
		{
			DebugLog.Log("{0} bindwith {1}", new object[]
			{
				this.DisplayName(),
				parent.DisplayName()
			});
			this.bindParent = parent;
			if (!(this is LocalPlayer) || null == this.GetGameObject())
			{
				return;
			}
			LocalPlayer localPlayer = this as LocalPlayer;
			if (localPlayer.MovementMotor() != null)
			{
				localPlayer.MovementMotor().enabled = false;
			}
			if (localPlayer.GetGameObject().collider != null)
			{
				localPlayer.GetGameObject().collider.isTrigger = true;
			}
			if (localPlayer.GetGameObject().rigidbody != null)
			{
				localPlayer.GetGameObject().rigidbody.isKinematic = true;
			}
		}

		/// <summary>
		/// Reverses the motor, trigger and kinematic changes BindTo made for the local player.
		/// </summary>
		public void ResetBinding()
		{
			DebugLog.Log("{0} resetbind", new object[]
			{
				this.DisplayName()
			});
			this.bindParent = null;
			if (!(this is LocalPlayer) || null == this.GetGameObject())
			{
				return;
			}
			LocalPlayer localPlayer = this as LocalPlayer;
			if (localPlayer.MovementMotor() != null)
			{
				localPlayer.MovementMotor().enabled = true;
			}
			if (localPlayer.GetGameObject().collider != null)
			{
				localPlayer.GetGameObject().collider.isTrigger = false;
			}
			if (localPlayer.GetGameObject().rigidbody != null)
			{
				localPlayer.GetGameObject().rigidbody.isKinematic = false;
			}
		}

		/// <summary>
		/// Parents the child's model to this one. The local player also lengthens its box collider
		/// in z by twice the trigger distance and centres it on z; size z 5 with triggerDistance 3
		/// becomes 11. The original size and centre are saved for DetachChild.
		/// </summary>
		public void AttachChild(IAttachable child)
		{
			this.childPlayer = (child as Player);
			if (this.childPlayer != null && null != this.childPlayer.GetGameObject())
			{
				this.childPlayer.GetGameObject().transform.parent = this.GetGameObject().transform;
				if (this is LocalPlayer)
				{
					BoxCollider boxCollider = this.GetGameObject().collider as BoxCollider;
					if (boxCollider != null)
					{
						this.savedColliderSize = boxCollider.size;
						this.savedColliderCenter = boxCollider.center;
						boxCollider.size = new Vector3(this.savedColliderSize.x, this.savedColliderSize.y, this.savedColliderSize.z + NonDanceActionManager.Instance().triggerDistance * 2f);
						boxCollider.center = new Vector3(this.savedColliderCenter.x, this.savedColliderCenter.y, 0f);
					}
				}
			}
		}

		/// <summary>
		/// Unparents the child and restores the collider saved by AttachChild; the child reference
		/// is cleared even when the child has no model.
		/// </summary>
		public void DetachChild()
		{
			DebugLog.Log("{0} ResetChildPlayer", new object[]
			{
				this.DisplayName()
			});
			if (this.childPlayer != null && null != this.childPlayer.GetGameObject())
			{
				this.childPlayer.GetGameObject().transform.parent = null;
				if (this is LocalPlayer && null != this.GetGameObject())
				{
					BoxCollider boxCollider = this.GetGameObject().collider as BoxCollider;
					if (boxCollider != null)
					{
						boxCollider.size = this.savedColliderSize;
						boxCollider.center = this.savedColliderCenter;
					}
				}
			}
			this.childPlayer = null;
		}

		/// <summary>
		/// Uses the parent's action when bound; true only for a running single-actor action.
		/// </summary>
		public bool CanInteract()
		{
			NonDanceActionBase state = this.activeState;
			if (this.bindParent != null)
			{
				state = this.bindParent.activeState;
			}
			return state != null && state.IsSingleActor() && state.IsRunning();
		}

		/// <summary>
		/// Clears the record, then stores this player's or the parent's action unless it is an
		/// InteractionActionBase. SingleActionTask becomes Single create mode and every other type
		/// Interactive.
		/// </summary>
		private void RecordInteraction()
		{
			this.interactionState.actionId = 0;
			this.interactionState.initiator = null;
			this.interactionState.acceptor = null;
			NonDanceActionBase state = this.activeState;
			if (state == null && this.HasBindParent())
			{
				state = this.bindParent.activeState;
			}
			if (state == null)
			{
				return;
			}
			if (state is InteractionActionBase)
			{
				return;
			}
			this.interactionState.actionId = state.ActionId();
			this.interactionState.initiator = state.Initiator();
			this.interactionState.acceptor = state.Acceptor();
			if (state is SingleActionTask)
			{
				this.interactionState.createMode = NonDanceActionManager.ActionCreateMode.Single;
			}
			else
			{
				this.interactionState.createMode = NonDanceActionManager.ActionCreateMode.Interactive;
			}
		}

		/// <summary>
		/// Restarts the recorded action from its initiator, which may be another player, with
		/// restricted set. The record is cleared afterwards, so it resumes only once.
		/// </summary>
		private void ResumeInteraction()
		{
			if (this.interactionState.actionId == 0 || this.interactionState.initiator == null)
			{
				return;
			}
			this.interactionState.initiator.StartInteraction(this.interactionState.actionId, (int)this.interactionState.createMode, this.interactionState.acceptor, true);
			this.interactionState.actionId = 0;
			this.interactionState.initiator = null;
			this.interactionState.acceptor = null;
		}

		public Player BindParent()
		{
			return this.bindParent;
		}

		public NonDanceActionBase ActiveState()
		{
			return this.activeState;
		}

		public Player ChildPlayer
		{
			get
			{
				return this.childPlayer;
			}
		}

		/// <summary>
		/// Ignored for an empty clip name or a beat count below 1.
		/// </summary>
		public void PlayBeatClip(string clipName, int beat)
		{
			if (!string.IsNullOrEmpty(clipName) && beat > 0)
			{
				Game.StartCoroutine(this.SyncBeatClipRoutine(clipName, beat));
			}
		}

		/// <summary>
		/// Stretches the clip over the beats' length and moves the root under the hip while it
		/// plays, then resumes the dance timeline pose. Beats convert at 96 ticks each, so 2 beats
		/// are 192 ticks.
		/// </summary>
		private IEnumerator SyncBeatClipRoutine(string clipName, int beat)
		{
			if (null == this.GetGameObject() || null == this.GetGameObject().animation || !this.PrepareClip(clipName))
			{
				yield break;
			}
			MusicPlayback playback = MusicPlayback.GetCurrent();
			float duration = playback.GetSecondsForTicks(beat * 96);
			global::UnityEngine.Animation animation = this.GetGameObject().animation;
			AnimationState clipState = animation[clipName];
			if (null == clipState && !this.PrepareClip(clipName))
			{
				yield break;
			}
			// Waits for the state for up to 201 frames, stopping early if the world leaves
			// PlayRoom.
			int retries = 200;
			while (animation[clipName] == null && retries-- >= 0)
			{
				yield return null;
				if (WorldBase.Current().WorldType() != Metadata.WorldType.PlayRoom)
				{
					yield break;
				}
			}
			clipState = animation[clipName];
			if (null == clipState)
			{
				yield break;
			}
			// Speed is clip length divided by beat duration: a 2 s clip over a 1.6 s span plays at
			// 1.25.
			clipState.speed = clipState.length / duration;
			animation.Play(clipName);
			// The root moves to the hip's x and z, keeping its own height. The old position comes
			// back after the clip unless something moved the root meanwhile.
			Vector3 originalPosition = this.GetTransform().position;
			Vector3 bipPosition = this.BipTransform.position;
			bipPosition.y = originalPosition.y;
			this.GetTransform().position = bipPosition;
			// Each run takes a new serial, and a run that wakes after a newer one started stops
			// there. If runs 1 and 2 overlap, run 1 wakes with serial 1 while the current serial
			// is 2, and returns.
			int serial = this.clipSyncCurrent = ++this.clipSyncSerial;
			yield return new WaitForSeconds(duration);
			if (WorldBase.Current().WorldType() != Metadata.WorldType.PlayRoom)
			{
				yield break;
			}
			if (serial != this.clipSyncCurrent)
			{
				yield break;
			}
			if (this.GetTransform().position == bipPosition)
			{
				this.GetTransform().position = originalPosition;
			}
			ActionTimeline timeline = ActionTimeline.Instance;
			// If a timeline segment with frames covers the current music time, its clip resumes at
			// the matching point: ticks since the segment start become beats, divided by frame. If
			// ToBeats gives 2 and frame is 8, normalizedTime is 0.25.
			ActionTimeline.Segment segment = timeline.SegmentAt(playback.GetPlayedTime());
			if (segment != null && segment.frame > 0)
			{
				float ticks = playback.GetTicksForSeconds(playback.GetPlayedTime()) - segment.GetStartTick();
				float beats = segment.ToBeats(ticks);
				AnimationState segmentState = animation[segment.GetClipName()];
				segmentState.normalizedTime = beats / segment.frame;
				animation.Play(segment.GetClipName());
			}
			else if (this.Rig() != null)
			{
				// Without such a segment, the controller's current clip resumes at the time
				// elapsed since it last started.
				AnimationController controller = this.Rig();
				AnimationState currentState = animation[controller.CurrentClipName];
				currentState.time = Time.time - controller.LastPlayTime;
				animation.Play(controller.CurrentClipName);
			}
		}

		/// <summary>
		/// Creates two shadow instances with the side shadow material the first time, or after the
		/// first one was destroyed; otherwise reactivates the existing pair. Only the first
		/// receives shadows.
		/// </summary>
		private void ShowSideShadows()
		{
			if (this.sideShadows == null || null == this.sideShadows[0])
			{
				this.sideShadows = new GameObject[2];
				for (int i = 0; i < this.sideShadows.Length; i++)
				{
					GameObject gameObject = this.CreateShadowModel();
					ExtendedGameObject.ReplaceMaterials(gameObject, SideShadowMaterial);
					bool receiveShadows = i == 0;
					MBPlayerSideShadow mBPlayerSideShadow = gameObject.AddComponent<MBPlayerSideShadow>();
					mBPlayerSideShadow.Init(this, receiveShadows);
					this.sideShadows[i] = gameObject;
				}
			}
			else
			{
				GameObject[] array = this.sideShadows;
				for (int j = 0; j < array.Length; j++)
				{
					ExtendedGameObject.SetActiveDeeply(array[j], true);
				}
			}
		}

		/// <summary>
		/// Runs only when the current level's edge light setting is on. Sets the shared material's
		/// alpha to 0 and fades it back over 48 ticks of music time.
		/// </summary>
		private void FadeInSideShadowMaterial()
		{
			if (LevelManager.GetLevelSetting().PlayerEdgeLight[LevelManager.Instance.GetCurrentLevel()])
			{
				MusicPlayback playback = MusicPlayback.GetCurrent();
				float fadeTime = playback.GetSecondsForTicks(48);
				Material material = SideShadowMaterial;
				Color color = material.color;
				color.a = 0f;
				material.color = color;
				Game.StartCoroutine(this.FadeSideShadowRoutine(material, fadeTime));
			}
		}

		/// <summary>
		/// Lerp clamps at 1, and the final line sets the full colour, so the end state is exact
		/// even when the last frame overshoots. With fadeOutTime 0.5 the rate is 2, and alpha is at
		/// half after 0.25 s.
		/// </summary>
		private IEnumerator FadeSideShadowRoutine(Material material, float fadeOutTime)
		{
			float rate = 1f / fadeOutTime;
			float elapsed = 0f;
			Color color = material.color;
			while (elapsed <= fadeOutTime)
			{
				elapsed += Time.deltaTime;
				color.a = Mathf.Lerp(0f, SideShadowColor.a, elapsed * rate);
				material.color = color;
				yield return null;
			}
			material.color = SideShadowColor;
		}

		/// <summary>
		/// Poses the shadow model at the given music tick and copies that pose to both side
		/// shadows.
		/// </summary>
		public void ApplyShadowAt(int ticks)
		{
			ActionTimeline timeline = ActionTimeline.Instance;
			MusicPlayback playback = MusicPlayback.GetCurrent();
			float hideTime = playback.GetSecondsForTicks(ticks);
			ActionTimeline.Segment segment = timeline.SegmentAt(hideTime);
			float normalizedTime = 0f;
			if (segment == null)
			{
				// Past the last segment, a time is accepted only within 0.159 s of that segment's
				// end and is then held at its end (normalizedTime 1); with no segments nothing
				// happens.
				ActionTimeline.Segment[] segments = timeline.GetSegments();
				if (segments.Length == 0)
				{
					return;
				}
				segment = segments[segments.Length - 1];
				float lastEnd = segment.GetStartTime() + segment.GetDuration();
				if (hideTime - lastEnd > 0.159f)
				{
					DebugLog.LogError("Invalid shadowHidePostion={0}, lastActionPostion={1}", new object[]
					{
						ticks,
						segment.GetStartTick()
					});
					return;
				}
				normalizedTime = 1f;
			}
			// With frame 0 the time isn't computed: it stays 0, or 1 past the end, and only a log
			// line is written.
			if (segment.frame > 0)
			{
				float offset = ticks - segment.GetStartTick();
				float beats = segment.ToBeats(offset);
				normalizedTime = beats / segment.frame;
			}
			else
			{
				DebugLog.Log("shadowHideTime={0}, action.StartTime={1}", new object[]
				{
					hideTime,
					segment.GetStartTime()
				});
			}
			// ShowSideShadows must run before shadowCharacter is read, because it may create the
			// clone through CreateShadowModel.
			this.FadeInSideShadowMaterial();
			this.ShowSideShadows();
			GameObject model = this.shadowCharacter.ModelRoot();
			global::UnityEngine.Animation animation = model.animation;
			AnimationState animationState = animation[segment.GetClipName()];
			// Play, Sample and Stop apply a single frame of the clip at normalizedTime without
			// leaving it running.
			if (animationState != null)
			{
				animationState.normalizedTime = normalizedTime;
				animation.Play(segment.GetClipName());
				animation.Sample();
				animation.Stop();
			}
			GameObject[] array = this.sideShadows;
			for (int i = 0; i < array.Length; i++)
			{
				GameObject shadow = array[i];
				shadow.transform.rotation = model.transform.rotation;
				ExtendedGameObject.SynchronizeShape(shadow, model);
			}
		}

		/// <summary>
		/// Loads the resource once and works on a copy, so fades don't change the asset. The asset
		/// is unloaded after copying, and its colour becomes the full-alpha target.
		/// </summary>
		public static Material SideShadowMaterial
		{
			get
			{
				if (null == sideShadowMaterial)
				{
					UnityEngine.Object asset = Resources.Load("SideShadowMaterial", typeof(Material));
					if (null != asset)
					{
						sideShadowMaterial = (UnityEngine.Object.Instantiate(asset) as Material);
						sideShadowColor = sideShadowMaterial.color;
						Resources.UnloadAsset(asset);
					}
				}
				return sideShadowMaterial;
			}
		}

		/// <summary>
		/// Black is treated as not yet read, so the colour is taken from the material on first use.
		/// </summary>
		public static Color SideShadowColor
		{
			get
			{
				if (sideShadowColor == Color.black)
				{
					sideShadowColor = SideShadowMaterial.color;
				}
				return sideShadowColor;
			}
		}

		/// <summary>
		/// Rebuilds the name text, colour and horizontal layout; scale is the screen factor from
		/// BuildNameTitle. The text is centred with a pixel offset of minus half its width, for
		/// example -50 for 100 px.
		/// </summary>
		public void UpdateNameTitle(float scale)
		{
			if (null == this.NameTitle)
			{
				return;
			}
			this.NameTitle.transform.localPosition = Vector3.zero;
			this.NameTitle.transform.localScale = Vector3.zero;
			this.NameTitle.transform.localRotation = Quaternion.identity;
			// A level of 0 or less shows the name alone; level 5 gives text such as "Dancer Lv5".
			if (this.displayLevel > 0)
			{
				this.NameTitle.guiText.text = this.displayName + " Lv" + this.displayLevel;
			}
			else
			{
				this.NameTitle.guiText.text = this.displayName;
			}
			this.NameTitle.guiText.material.color = this.nameColor;
			float offsetX = -this.NameTitle.guiText.GetScreenRect().width / 2f;
			// A VIP icon replaces the centring offset so the text starts right of the icon, as
			// ApplyVipIcon returns.
			if (LocalPlayer.IsVipSystemOpen() && this.VipLevel() > 0)
			{
				offsetX = this.ApplyVipIcon(scale);
			}
			this.NameTitle.guiText.pixelOffset = new Vector2(offsetX, 0f);
			// The ring picture index is titleRank - 1 into ringpics_level, so rank 1 uses index 0.
			bool hasRing = (this.shapeFlags & 1) == 1 && this.titleRank > 0;
			if (hasRing)
			{
				int ringItemId = Config.Item<MarryConfig>().ringpics_level[this.TitleRank() - 1];
				IvtrItemTemplate ivtrItemTemplate = Metadata.Template.GetValue(ringItemId) as IvtrItemTemplate;
				if (ivtrItemTemplate != null)
				{
					this.CreateTitleIcon(ref this.headRingObject, "HeadRing", ivtrItemTemplate.boy_icon_name);
				}
				GUITexture gUITexture = this.HeadRing.GetComponent<GUITexture>();
				if (null == gUITexture)
				{
					gUITexture = this.HeadRing.AddComponent<GUITexture>();
				}
				// The ring is a square of 30 px times scale at the text's left edge, centred
				// vertically against font size plus icon height; the text then moves right by that
				// width.
				gUITexture.pixelInset = new Rect(this.NameTitle.guiText.pixelOffset.x, this.NameTitle.guiText.pixelOffset.y - (this.NameTitle.guiText.fontSize + 30f * scale) / 2f, 30f * scale, 30f * scale);
				this.NameTitle.guiText.pixelOffset += new Vector2(30f * scale, 0f);
			}
			else if (null != this.headRingObject && null != this.headRingObject.GetComponent<MBPlayerTitleTexture>())
			{
				this.headRingObject.GetComponent<MBPlayerTitleTexture>().Destroy();
				if (null != this.headRingObject)
				{
					UnityEngine.Object.DestroyImmediate(this.headRingObject);
				}
			}
		}

		/// <summary>
		/// Replaces any existing icon with a new GUITexture child of the title root. Zero scale
		/// leaves the pixel inset alone to set its size.
		/// </summary>
		private void CreateTitleIcon(ref GameObject icon, string name, string iconName)
		{
			if (null != icon)
			{
				UnityEngine.Object.DestroyImmediate(icon);
			}
			icon = new GameObject(name, new Type[]
			{
				typeof(GUITexture)
			});
			icon.transform.parent = this.TitleRoot().transform;
			icon.transform.localPosition = Vector3.zero;
			icon.transform.localScale = Vector3.zero;
			icon.transform.localRotation = Quaternion.identity;
			MBPlayerTitleTexture mBPlayerTitleTexture = icon.AddComponent<MBPlayerTitleTexture>();
			mBPlayerTitleTexture.SetIconTexutre(iconName);
		}

		/// <summary>
		/// Centres icon and text together: left = (-textWidth - iconWidth) / 2 and the text starts
		/// at left + iconWidth. With text 100 and icon 20, left is -60 and the text offset -40, so
		/// the row spans -60 to 60. VIP level n uses vipIcons[n - 1].
		/// </summary>
		private float ApplyVipIcon(float scale)
		{
			GUITexture gUITexture = this.NameTitle.GetComponent<GUITexture>();
			if (gUITexture == null)
			{
				gUITexture = this.NameTitle.AddComponent<GUITexture>();
			}
			VIPConfig config = Config.Item<VIPConfig>();
			MBPlayerTitleTexture component = this.NameTitle.GetComponent<MBPlayerTitleTexture>();
			component.SetIconTexutre(config.vipIcons[this.VipLevel() - 1]);
			float width = config.iconWidth * scale;
			float height = config.iconHeight * scale;
			float left = (-this.NameTitle.guiText.GetScreenRect().width - width) / 2f;
			gUITexture.pixelInset = new Rect(left, config.iconYOffset * scale, width, height);
			return left + width;
		}

		/// <summary>
		/// Lays out the club text and badge under the name; returns early until both objects exist.
		/// </summary>
		private void UpdateClubInfo(float scale)
		{
			if (null == this.ClubInfo || null == this.ClubBadge)
			{
				return;
			}
			this.ClubInfo.transform.localPosition = Vector3.zero;
			this.ClubInfo.transform.localScale = Vector3.zero;
			this.ClubInfo.transform.localRotation = Quaternion.identity;
			this.ClubBadge.transform.localPosition = Vector3.zero;
			this.ClubBadge.transform.localScale = new Vector3(0.003125f, 0.003125f, 0.003125f);
			this.ClubBadge.transform.localRotation = Quaternion.identity;
			// The text is the faction name, or the faction name, a separator and the title when a
			// title exists.
			string title = PlayerIdMapper.GetInstance().GetTitleName((ClubTitle)this.ClubTitleKind(), this.ClubId());
			string text = string.Empty;
			if (!ExtendedString.IsNullOrEmpty(title))
			{
				text = PlayerIdMapper.GetInstance().GetFactionName(this.clubId) + PlayerIdMapper.GetInstance().GetStrings().separate + title;
			}
			else
			{
				text = PlayerIdMapper.GetInstance().GetFactionName(this.clubId);
			}
			this.ClubInfo.guiText.text = text;
			// Badge level n uses levelInfos[n - 1]; a level of 0 leaves any previous texture
			// loader in place.
			if (this.clubBadgeLevel > 0)
			{
				if (this.clubBadgeTexture != null)
				{
					this.clubBadgeTexture.Release();
				}
				this.clubBadgeTexture = new TextureLoader(clubConfig.levelInfos[this.clubBadgeLevel - 1].badgeIcon);
				Debug.Log("HeadClubBadge Created TextureObject:" + clubConfig.levelInfos[this.clubBadgeLevel - 1].badgeIcon);
				TextureLoader loader = this.clubBadgeTexture;
				UITexture uiTexture = this.ClubIcon.GetComponent<UITexture>();
				loader.ApplyWhenReady(uiTexture, new TextureLoader.RenderCondition(OnBadgeShown));
			}
			this.ShortNameLabel.GetComponent<UILabel>().text = PlayerIdMapper.GetInstance().GetFactionSimpleName(this.ClubId());
			float badgeWidth = clubConfig.badgeWidth * scale;
			float badgeHeight = clubConfig.badgeHeight * scale;
			// Same centring as ApplyVipIcon, using the badge width. The text starts right of the
			// badge and is raised by half the badge height plus half its own height.
			float left = (-this.ClubInfo.guiText.GetScreenRect().width - badgeWidth) / 2f;
			this.ClubInfo.guiText.pixelOffset = new Vector2(left + badgeWidth, badgeHeight / 2f + this.ClubInfo.guiText.GetScreenRect().height / 2f);
			this.ClubBadge.GetComponent<MB2DFollower>().Offset = new Vector3(left + badgeWidth / 2f, this.ClubInfo.guiText.GetScreenRect().height, 0f);
			this.ClubBadge.GetComponent<MB2DFollower>().Target3DForZOnly = ExtendedTransform.GetChildByName(this.TitleRoot().transform.root, "bip_HeadNub");
		}

		/// <summary>
		/// Creates or reuses the title root under the model and the name text. When clubId is above
		/// 0 it also builds the club text and badge; otherwise those are destroyed and the badge
		/// texture released.
		/// </summary>
		private void BuildNameTitle()
		{
			if (null == this.GetGameObject())
			{
				return;
			}
			if (null == this.TitleRoot())
			{
				this.TitleRoot(new GameObject("Title"));
			}
			this.TitleRoot().transform.parent = this.GetTransform();
			this.TitleRoot().transform.localPosition = Vector3.zero;
			this.TitleRoot().transform.localScale = Vector3.one;
			if (null == this.TitleRoot().GetComponent<MBPlayerNameTitle>())
			{
				this.TitleRoot().AddComponent<MBPlayerNameTitle>();
			}
			if (null == this.NameTitle)
			{
				this.NameTitle = new GameObject("NameTitle", new Type[]
				{
					typeof(GUIText)
				});
			}
			this.NameTitle.transform.parent = this.TitleRoot().transform;
			this.NameTitle.guiText.font = Game.Instance.FontUnicode;
			this.NameTitle.guiText.material = Game.Instance.fontMaterial;
			// Measuring a single space at the default size gives a base line height, scaled by 1.3
			// * screen height / 640. On a 640 px screen the scale is 1.3, so a 20 px line gives
			// fontSize 26.
			this.NameTitle.guiText.text = " ";
			this.NameTitle.guiText.fontSize = 0;
			float scale = 1.3f * Screen.height / 640f;
			this.NameTitle.guiText.fontSize = (int)(this.NameTitle.guiText.GetScreenRect().height * scale);
			this.UpdateNameTitle(scale);
			if (this.clubId > 0L)
			{
				if (null == this.ClubInfo)
				{
					this.ClubInfo = new GameObject("HeadClubInfo", new Type[]
					{
						typeof(GUIText)
					});
				}
				this.ClubInfo.transform.parent = this.TitleRoot().transform;
				this.ClubInfo.guiText.font = Game.Instance.FontUnicode;
				this.ClubInfo.guiText.material = Game.Instance.fontMaterial;
				this.ClubInfo.guiText.fontSize = this.NameTitle.guiText.fontSize;
				// ClubInfo must be assigned before ClubBadge, whose setter aims its follower at
				// ClubInfo.transform.
				if (null == this.ClubBadge)
				{
					this.ClubBadge = new GameObject("HeadClubBadge");
					this.ShortNameLabel = new GameObject("ShortName");
					this.ClubIcon = new GameObject("ClubIcon");
					this.ShortNameLabel.transform.parent = this.ClubBadge.transform;
					this.ShortNameLabel.transform.localRotation = Quaternion.identity;
					this.ShortNameLabel.transform.localPosition = new Vector3(0f, 0f, -1f);
					this.ShortNameLabel.transform.localScale = new Vector3(24f, 24f, 1f);
					this.ClubIcon.transform.parent = this.ClubBadge.transform;
					this.ClubIcon.transform.localRotation = Quaternion.identity;
					this.ClubIcon.transform.localPosition = new Vector3(0f, 0f, 0f);
					this.ClubIcon.transform.localScale = new Vector3(60f, 60f, 1f);
				}
				this.ClubBadge.transform.parent = this.TitleRoot().transform;
				this.UpdateClubInfo(scale);
			}
			else
			{
				if (null != this.ClubBadge)
				{
					UnityEngine.Object.Destroy(this.ClubBadge);
				}
				if (null != this.ClubInfo)
				{
					UnityEngine.Object.Destroy(this.ClubInfo);
				}
				if (this.clubBadgeTexture != null)
				{
					this.clubBadgeTexture.Release();
				}
				this.clubBadgeTexture = null;
				this.ShortNameLabel = null;
			}
		}

		public GameObject TitleRoot()
		{
			return this.titleRoot;
		}

		public void TitleRoot(GameObject value)
		{
			this.titleRoot = value;
		}

		/// <summary>
		/// The setter dereferences the value, so it must not be null; it adds MBPlayerTitleTexture
		/// when missing.
		/// </summary>
		public GameObject NameTitle
		{
			get
			{
				return this.nameTitleObject;
			}
			set
			{
				this.nameTitleObject = value;
				if (null == this.nameTitleObject.GetComponent<MBPlayerTitleTexture>())
				{
					this.nameTitleObject.AddComponent<MBPlayerTitleTexture>();
				}
			}
		}

		public GameObject ClubInfo
		{
			get
			{
				return this.clubInfoObject;
			}
			set
			{
				this.clubInfoObject = value;
				if (null == this.clubInfoObject.GetComponent<MBPlayerTitleTexture>())
				{
					this.clubInfoObject.AddComponent<MBPlayerTitleTexture>();
				}
			}
		}

		/// <summary>
		/// On first assignment adds a UIPanel and an MB2DFollower that tracks ClubInfo, which must
		/// already exist.
		/// </summary>
		public GameObject ClubBadge
		{
			get
			{
				return this.clubBadgeObject;
			}
			set
			{
				this.clubBadgeObject = value;
				if (null == this.clubBadgeObject.GetComponent<UIPanel>())
				{
					this.clubBadgeObject.AddComponent<UIPanel>();
				}
				if (null == this.clubBadgeObject.GetComponent<MB2DFollower>())
				{
					MB2DFollower follower = this.clubBadgeObject.AddComponent<MB2DFollower>();
					follower.Target2D = this.ClubInfo.transform;
					follower.ScaleAt1Z = 0.0012f;
					follower.Offset = new Vector3(0f, 1f, 0f);
				}
			}
		}

		/// <summary>
		/// Unlike the other setters, null is accepted here. A new label gets the dynamic font,
		/// white text and a black shadow.
		/// </summary>
		public GameObject ShortNameLabel
		{
			get
			{
				return this.shortNameLabelObject;
			}
			set
			{
				this.shortNameLabelObject = value;
				if (this.shortNameLabelObject != null && null == this.shortNameLabelObject.GetComponent<UILabel>())
				{
					UILabel uILabel = this.shortNameLabelObject.AddComponent<UILabel>();
					uILabel.font = FontCache.GetDynamicFont();
					uILabel.effectStyle = UILabel.Effect.Shadow;
					uILabel.effectColor = Color.black;
					uILabel.effectDistance = new Vector2(2f, 2f);
					uILabel.color = Color.white;
				}
			}
		}

		public GameObject ClubIcon
		{
			get
			{
				return this.clubIconObject;
			}
			set
			{
				this.clubIconObject = value;
				if (null == this.clubIconObject.GetComponent<UITexture>())
				{
					this.clubIconObject.AddComponent<UITexture>().shader = Shader.Find("Unlit/Transparent Colored");
				}
			}
		}

		public GameObject HeadRing
		{
			get
			{
				return this.headRingObject;
			}
			set
			{
				this.headRingObject = value;
				if (null == this.headRingObject.GetComponent<MBPlayerTitleTexture>())
				{
					this.headRingObject.AddComponent<MBPlayerTitleTexture>();
				}
			}
		}

		/// <summary>
		/// Half the width of the name's renderer bounds, or 0 when there is no title.
		/// </summary>
		public float NameTitleExtent
		{
			get
			{
				if (null == this.nameTitleObject)
				{
					return 0f;
				}
				return this.NameTitle.renderer.bounds.extents.x;
			}
		}

		public Color NameColor()
		{
			return this.nameColor;
		}

		/// <summary>
		/// Also recolours the existing title's material at once.
		/// </summary>
		public void NameColor(Color value)
		{
			this.nameColor = value;
			if (null != this.NameTitle)
			{
				this.NameTitle.guiText.material.color = this.nameColor;
			}
		}

		public void SetVisibilityFlag(bool visible, Player.VisibilityFlag flag)
		{
			this.SetVisibilityFlags(visible, (int)flag);
		}

		/// <summary>
		/// Bits change and are applied only while the model exists. Hiding Title from 3 leaves 1.
		/// The body bit toggles every renderer; the title bit toggles the name, ring, badge and
		/// club text.
		/// </summary>
		public void SetVisibilityFlags(bool visible, int flags)
		{
			if (null != this.GetGameObject())
			{
				if (visible)
				{
					this.visibilityFlags |= flags;
				}
				else
				{
					this.visibilityFlags &= ~flags;
				}
				if ((flags & 1) != 0)
				{
					global::UnityEngine.Renderer[] array = this.GetRenderers();
					for (int i = 0; i < array.Length; i++)
					{
						array[i].enabled = visible;
					}
				}
				if ((flags & 2) != 0)
				{
					this.NameTitle.SetActive(visible);
					if (null != this.HeadRing)
					{
						this.HeadRing.SetActive(visible);
					}
					if (null != this.ClubBadge)
					{
						this.ClubBadge.SetActive(visible);
					}
					if (null != this.ClubInfo)
					{
						this.ClubInfo.SetActive(visible);
					}
				}
			}
		}

		public bool HasVisibilityFlag(Player.VisibilityFlag flag)
		{
			return this.HasVisibilityFlagBits((int)flag);
		}

		/// <summary>
		/// True when any bit of flags is set, so All passes if either body or title is visible.
		/// </summary>
		public bool HasVisibilityFlagBits(int flags)
		{
			return (this.visibilityFlags & flags) != 0;
		}

		/// <summary>
		/// When the object is collected, unsubscribes the club handlers and releases the badge
		/// texture.
		/// </summary>
		~Player()
		{
			PlayerIdMapper.GetInstance().RemoveRoleFactionChanged(new PlayerIdMapper.RoleFactionChangedHandler<long, long, string, long, string>(this.OnClubMemberChanged));
			PlayerIdMapper.GetInstance().RemoveFactionChanged(new PlayerIdMapper.FactionIdHandler(this.OnClubChanged));
			PlayerIdMapper.GetInstance().RemoveTitleChangeHandler(new Action<long, ClubTitle, ClubTitle>(this.OnClubTitleChanged));
			if (this.clubBadgeTexture != null)
			{
				this.clubBadgeTexture.Release();
			}
		}

		/// <summary>
		/// Club callbacks rebuild the title only for this player and only while its model exists.
		/// </summary>
		private void OnClubMemberChanged(long roleId, long otherId, string text, long extraId, string extraText)
		{
			if (null != this.GetGameObject() && roleId == this.GetId())
			{
				this.RefreshTitleFor(roleId);
			}
		}

		private void OnClubChanged(long changedClubId)
		{
			if (null != this.GetGameObject() && changedClubId == this.ClubId())
			{
				this.RefreshTitleFor(this.GetId());
			}
		}

		private void OnClubTitleChanged(long roleId, ClubTitle oldTitle, ClubTitle newTitle)
		{
			if (null != this.GetGameObject() && roleId == this.GetId())
			{
				this.RefreshTitleFor(this.GetId());
			}
		}

		/// <summary>
		/// These overloads default addCollider to true and the callback to null.
		/// </summary>
		public bool EnterWorld(Vector3 position, Quaternion rotation, Metadata.WorldType worldType, Player.PlacementCallback callback)
		{
			return this.EnterWorldFull(position, rotation, worldType, callback, true);
		}

		public bool EnterWorld(Vector3 position, Quaternion rotation, Metadata.WorldType worldType)
		{
			return this.EnterWorld(position, rotation, worldType, true);
		}

		public bool EnterWorld(Vector3 position, Quaternion rotation, Metadata.WorldType worldType, bool addCollider)
		{
			return this.EnterWorldFull(position, rotation, worldType, null, addCollider);
		}

		/// <summary>
		/// Returns false without an avatar builder. Saves mall, selection and action state, then
		/// loads the model for the world. Face, physics, animation controller and title are set up
		/// next. Finally the saved state is restored and the club handlers subscribed.
		/// </summary>
		public bool EnterWorldFull(Vector3 position, Quaternion rotation, Metadata.WorldType worldType, Player.PlacementCallback callback, bool addCollider)
		{
			if (this.characterController == null)
			{
				return false;
			}
			if (worldType == Metadata.WorldType.PlayRoom)
			{
				this.ActiveController().TakeItemAt(56);
			}
			// A model that was inactive before the reload is made inactive again.
			bool wasActive = true;
			if (null != this.GetGameObject())
			{
				wasActive = ExtendedGameObject.GetActive(this.GetGameObject().gameObject);
			}
			this.SaveInteractionState();
			this.RecordInteraction();
			bool isWaitRoom = worldType == Metadata.WorldType.WaitRoom;
			this.characterController.LoadWorldModel(worldType);
			this.EnsureFlyPose();
			this.FaceExpression(this.characterController.GetBodyElementOrNull().Model.GetComponent<MBFaceExpression>());
			if (this.FaceExpression() == null)
			{
				Debug.LogError("Need MBFaceExpression script on Face");
			}
			// The callback runs after the model loads but before placement and physics setup.
			if (callback != null)
			{
				callback();
			}
			if (!wasActive)
			{
				ExtendedGameObject.SetActiveDeeply(this.GetGameObject().gameObject, false);
			}
			this.GetTransform().position = position;
			this.GetTransform().rotation = rotation;
			this.characterController.SetAIPosition(position);
			if (addCollider)
			{
				BoxCollider boxCollider = this.GetGameObject().GetComponent<BoxCollider>();
				if (boxCollider == null)
				{
					boxCollider = this.GetGameObject().AddComponent<BoxCollider>();
				}
				boxCollider.center = new Vector3(0f, 7.8f, -0.2f);
				boxCollider.size = new Vector3(7f, 16f, 5f);
				boxCollider.material = Game.Instance.noBounceMaterial;
			}
			this.GetGameObject().layer = LayerMask.NameToLayer("Player");
			Rigidbody rigidbody = this.GetGameObject().GetComponent<Rigidbody>();
			// Only the local player keeps a rigidbody; other players lose theirs and get a trigger
			// collider.
			if (this is LocalPlayer)
			{
				if (null == rigidbody)
				{
					rigidbody = this.GetGameObject().AddComponent<Rigidbody>();
				}
				this.SetBody(rigidbody);
			}
			else
			{
				if (null != rigidbody)
				{
					UnityEngine.Object.Destroy(rigidbody);
					this.SetBody(null);
				}
				if (null != this.GetGameObject().collider)
				{
					this.GetGameObject().collider.isTrigger = true;
				}
				if (isWaitRoom)
				{
					MBWaitRoomPlayerListener listener = ExtendedGameObject.SetDefaultComponent<MBWaitRoomPlayerListener>(this.GetGameObject());
					listener.SetPlayer(this);
				}
			}
			// A new controller wraps the loaded model's Animation component; every clip helper
			// goes through it.
			this.Rig(new AnimationController(this.GetGameObject().animation));
			this.BuildNameTitle();
			this.RestoreInteractionState();
			this.ResumeInteraction();
			this.mountType = this.ActiveController().CurrentMountType();
			// Handlers are added on every call; Teardown and the finaliser remove them.
			PlayerIdMapper.GetInstance().AddRoleFactionChanged(new PlayerIdMapper.RoleFactionChangedHandler<long, long, string, long, string>(this.OnClubMemberChanged));
			PlayerIdMapper.GetInstance().AddFactionChanged(new PlayerIdMapper.FactionIdHandler(this.OnClubChanged));
			PlayerIdMapper.GetInstance().AddTitleChangeHandler(new Action<long, ClubTitle, ClubTitle>(this.OnClubTitleChanged));
			return true;
		}

		public AnimationState PlayBeatClipWithWrap(string clipName, int beats, WrapMode wrapMode)
		{
			AnimationState animationState = this.ScheduleBeatClip(clipName, beats);
			if (animationState != null)
			{
				animationState.wrapMode = wrapMode;
			}
			return animationState;
		}

		/// <summary>
		/// Stretches the clip over beats * 96 ticks of music time, cross-fades to it and notifies
		/// animationPlayed listeners. A 2 s clip over 4 beats (384 ticks) lasting 1.6 s gets speed
		/// 1.25. Returns null for beats below 1 or a missing state.
		/// </summary>
		public AnimationState ScheduleBeatClip(string clipName, int beats)
		{
			if (beats <= 0 || !this.PrepareClip(clipName))
			{
				return null;
			}
			AnimationState animationState = this.Rig()[clipName];
			if (null == animationState)
			{
				return null;
			}
			int ticks = beats * 96;
			MusicPlayback playback = MusicPlayback.GetCurrent();
			float duration = playback.GetSecondsForTicks(ticks);
			animationState.speed = animationState.length / duration;
			this.Rig().CrossFadeClip(clipName);
			if (this.animationPlayed != null)
			{
				this.animationPlayed(this, animationState);
			}
			return animationState;
		}

		public bool PlayAnimTemplate(int templateId)
		{
			AnimationTemplate animationTemplate = Metadata.Template.GetValue(templateId) as AnimationTemplate;
			return animationTemplate != null && this.PrepareClip(animationTemplate.name);
		}

		/// <summary>
		/// Gate used by every clip helper: false for an empty name or when the builder or
		/// controller is missing or detached. Otherwise it hands the clip to the builder's
		/// PlayAnimation and returns true.
		/// </summary>
		public bool PrepareClip(string clipName)
		{
			if (string.IsNullOrEmpty(clipName) || this.characterController == null || this.Rig() == null || this.Rig().IsDetached)
			{
				return false;
			}
			this.characterController.PlayAnimation(clipName);
			return true;
		}

		/// <summary>
		/// Gives mid and low 8 bits each: PackIds(1, 2, 3) is 65536 + 512 + 3 = 66051.
		/// </summary>
		public static int PackIds(int high, int mid, int low)
		{
			return high << 16 | mid << 8 | low;
		}

		/// <summary>
		/// Adds a foot shadow only when the wait room is in state 1, and marks the name hidden.
		/// </summary>
		public void AddFootShadow()
		{
			if (null == this.GetGameObject())
			{
				return;
			}
			if (WaitRoomWorld.Instance() == null || WaitRoomWorld.Instance().StateId() != 1)
			{
				return;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(Game.Instance.footShadow);
			gameObject.transform.parent = this.GetGameObject().transform;
			gameObject.transform.localPosition = new Vector3(0f, 0.2663479f, 0f);
			this.IsNameHidden = true;
		}

		public void ReleaseChildTransform()
		{
			Player child = this.ChildPlayer;
			if (child != null && null != child.GetGameObject())
			{
				child.GetGameObject().transform.parent = null;
			}
		}

		/// <summary>
		/// Re-links after a change: a parent re-parents its child, while a child rebinds and asks
		/// its parent to re-parent it.
		/// </summary>
		public void SwapLinkedPlayer()
		{
			Player child = this.ChildPlayer;
			if (child != null)
			{
				this.DetachChild();
				this.AttachChild(child);
			}
			else if (this.BindParent() != null)
			{
				this.BindTo(this.BindParent());
				this.BindParent().DetachChild();
				this.BindParent().AttachChild(this);
			}
		}

		/// <summary>
		/// Resets, unparents any child, clears the model and drops the face component, then
		/// unsubscribes the club handlers and releases the badge texture.
		/// </summary>
		public bool Teardown()
		{
			this.Release();
			if (this.characterController != null)
			{
				this.ReleaseChildTransform();
				this.characterController.ClearModel();
			}
			this.FaceExpression(null);
			PlayerIdMapper.GetInstance().RemoveRoleFactionChanged(new PlayerIdMapper.RoleFactionChangedHandler<long, long, string, long, string>(this.OnClubMemberChanged));
			PlayerIdMapper.GetInstance().RemoveFactionChanged(new PlayerIdMapper.FactionIdHandler(this.OnClubChanged));
			PlayerIdMapper.GetInstance().RemoveTitleChangeHandler(new Action<long, ClubTitle, ClubTitle>(this.OnClubTitleChanged));
			if (this.clubBadgeTexture != null)
			{
				this.clubBadgeTexture.Release();
				this.clubBadgeTexture = null;
			}
			return true;
		}

		public void WalkTo(Vector3 destination, Action<Player> callback)
		{
			Game.StartCoroutine(this.WalkToRoutine(destination, callback));
		}

		public void WalkToWithBreak(Vector3 destination, Action<Player, bool> callback, bool couldBreak)
		{
			Game.StartCoroutine(this.WalkBlockedRoutine(destination, callback, couldBreak));
		}

		/// <summary>
		/// Turns to the flat direction toward the target; a target at the player's own position
		/// gives forward. The local player also sends a PlayerMove with speed 0 carrying its
		/// position and its yaw packed by ToAngleByte.
		/// </summary>
		public void FaceTowards(Vector3 target)
		{
			Vector3 direction = target - this.GetPosition();
			direction.y = 0f;
			// Unity's Normalize sets very short vectors to zero, which the magnitude check below
			// catches.
			direction.Normalize();
			if (direction.magnitude < 1E-05f)
			{
				direction = Vector3.forward;
			}
			if (this is LocalPlayer)
			{
				LocalPlayer localPlayer = this as LocalPlayer;
				// With an active motor, the motor turns the player; otherwise the rotation is set
				// directly and the motor's direction is kept in step.
				if (localPlayer.MovementMotor() != null && localPlayer.MovementMotor().enabled)
				{
					localPlayer.MovementMotor().FaceDirection = direction;
				}
				else
				{
					this.SetRotation(Quaternion.LookRotation(direction, Vector3.up));
					if (localPlayer.MovementMotor() != null)
					{
						localPlayer.MovementMotor().FaceDirection = direction;
					}
				}
				LocalPlayer sender = this as LocalPlayer;
				PlayerMove playerMove = new PlayerMove();
				playerMove.dest = 1;
				playerMove.stamp = sender.NextMoveStamp();
				playerMove.info.move_mode = this.actionFlags;
				playerMove.info.roleid = this.GetId();
				playerMove.info.speed = 0;
				playerMove.info.use_time = SceneNode.ToAngleByte(this.GetGameObject().transform.eulerAngles.y);
				playerMove.info.x = this.GetPosition().x;
				playerMove.info.y = this.GetPosition().y;
				playerMove.info.z = this.GetPosition().z;
				ProtocolSender.SendCommand(playerMove);
			}
			else
			{
				this.SetRotation(Quaternion.LookRotation(direction, Vector3.up));
			}
		}

		/// <summary>
		/// Creates the follower list component on first use.
		/// </summary>
		public void AddFollower(GameObject follower, float distance)
		{
			if (null == follower)
			{
				return;
			}
			MBPlayerXZFollowerList followerList = this.GetGameObject().GetComponent<MBPlayerXZFollowerList>();
			if (null == followerList)
			{
				followerList = this.GetGameObject().AddComponent<MBPlayerXZFollowerList>();
			}
			followerList.Add(follower, distance);
		}

		public void RemoveFollower(GameObject follower)
		{
			if (null == follower || null == this.GetGameObject())
			{
				return;
			}
			MBPlayerXZFollowerList followerList = this.GetGameObject().GetComponent<MBPlayerXZFollowerList>();
			if (null != followerList)
			{
				followerList.Remove(follower);
			}
		}

		/// <summary>
		/// Returns 0 when no choice is stored or the choice lies outside the gender's value array.
		/// </summary>
		public int GetVipValue(int privilegeIndex)
		{
			VIPConfig config = Config.Item<VIPConfig>();
			if (this.vipChoices.ContainsKey(privilegeIndex))
			{
				VIPPrivilege privilege = config.privileges[privilegeIndex];
				int choice = this.vipChoices[privilegeIndex];
				int[] values = (this.CurrentGender() == Gender.Male) ? privilege.male_values : privilege.female_values;
				if (choice < 0 || choice >= values.Length)
				{
					DebugLog.LogError("vip choise index out of range", new object[0]);
					return 0;
				}
				return values[choice];
			}
			return 0;
		}

		/// <summary>
		/// Clamps stored choices into range, then applies privilege 1 as name colour, 2 as stand
		/// clip and 3 as walk clip when the VIP level is above 0. Otherwise it resets to white,
		/// stand and walk. A choice of 5 with three values becomes 2, and -1 becomes 0.
		/// </summary>
		public void ApplyVipSettings()
		{
			VIPConfig config = Config.Item<VIPConfig>();
			VIPPrivilege[] privileges = config.privileges;
			// More than 8 privileges only logs; the loop still clamps all of them.
			if (privileges.Length > 8)
			{
				DebugLog.LogError("VIP Setting Config is Wrong!", new object[0]);
			}
			for (int i = 0; i != privileges.Length; i++)
			{
				if (this.vipChoices.ContainsKey(i))
				{
					int[] values = (this.CurrentGender() == Gender.Male) ? privileges[i].male_values : privileges[i].female_values;
					int choice = this.vipChoices[i];
					if (choice < 0)
					{
						this.vipChoices[i] = 0;
						DebugLog.LogError("VIP Setting " + i + " < 0", new object[0]);
					}
					else if (choice >= values.Length)
					{
						this.vipChoices[i] = values.Length - 1;
						DebugLog.LogError("VIP Setting " + i + " out of range", new object[0]);
					}
				}
			}
			if (this.vipLevel > 0 && this.vipChoices.ContainsKey(1))
			{
				VIPPrivilege colorPrivilege = ExtendedArray.Get<VIPPrivilege>(config.privileges, 1);
				int colorIndex = ExtendedIDictionary.Get<int, int>(this.vipChoices, 1);
				this.NameColor((this.CurrentGender() == Gender.Male) ? ColorHelper.ToColor(ExtendedArray.Get<int>(colorPrivilege.male_values, colorIndex)) : ColorHelper.ToColor(ExtendedArray.Get<int>(colorPrivilege.female_values, colorIndex)));
			}
			else
			{
				this.NameColor(Color.white);
			}
			if (this.vipLevel > 0 && this.vipChoices.ContainsKey(2))
			{
				VIPPrivilege standPrivilege = ExtendedArray.Get<VIPPrivilege>(config.privileges, 2);
				int standIndex = ExtendedIDictionary.Get<int, int>(this.vipChoices, 2);
				int standTemplateId = (this.CurrentGender() == Gender.Male) ? ExtendedArray.Get<int>(standPrivilege.male_values, standIndex) : ExtendedArray.Get<int>(standPrivilege.female_values, standIndex);
				AnimationTemplate standTemplate = Metadata.Template.GetValue(standTemplateId) as AnimationTemplate;
				if (standTemplate != null)
				{
					this.DefaultStandClip = standTemplate.name;
				}
			}
			else
			{
				this.DefaultStandClip = "stand";
			}
			if (this.vipLevel > 0 && this.vipChoices.ContainsKey(3))
			{
				VIPPrivilege walkPrivilege = ExtendedArray.Get<VIPPrivilege>(config.privileges, 3);
				int walkIndex = ExtendedIDictionary.Get<int, int>(this.vipChoices, 3);
				int walkTemplateId = (this.CurrentGender() == Gender.Male) ? ExtendedArray.Get<int>(walkPrivilege.male_values, walkIndex) : ExtendedArray.Get<int>(walkPrivilege.female_values, walkIndex);
				AnimationTemplate walkTemplate = Metadata.Template.GetValue(walkTemplateId) as AnimationTemplate;
				if (walkTemplate != null)
				{
					this.DefaultWalkClip = walkTemplate.name;
				}
			}
			else
			{
				this.DefaultWalkClip = "walk";
			}
		}

		/// <summary>
		/// Walks at the static WalkSpeed along the flat direction each frame. When the remaining
		/// distance is under one frame's step, it stops short, plays stand and calls back. It ends
		/// silently if the model goes away.
		/// </summary>
		private IEnumerator WalkToRoutine(Vector3 destPos, Action<Player> callback)
		{
			if (this.characterController == null || null == this.characterController.ModelRoot())
			{
				yield break;
			}
			this.PlayWalk();
			while (null != this.GetGameObject())
			{
				Vector3 direction = destPos - this.GetPosition();
				direction.y = 0f;
				float distance = direction.magnitude;
				direction.Normalize();
				this.SetRotation(Quaternion.LookRotation(direction, Vector3.up));
				// A step is smoothed frame time times speed, so 8 units/s at 60 fps moves about
				// 0.13 per frame.
				float step = Time.smoothDeltaTime * WalkSpeed;
				if (distance < step)
				{
					this.PlayStand();
					callback(this);
					yield break;
				}
				this.Translate2(direction * step, true);
				yield return null;
			}
		}

		/// <summary>
		/// Walks at MoveSpeed * 1.5: 16 gives 24 units/s, 0.4 per frame at 60 fps. The last step is
		/// clamped to the remaining distance. It stops without a callback if the model or the
		/// current action goes away.
		/// </summary>
		private IEnumerator WalkBlockedRoutine(Vector3 destPos, Action<Player, bool> callback, bool couldBreak)
		{
			if (this.characterController == null || null == this.characterController.ModelRoot())
			{
				yield break;
			}
			this.PlayWalk();
			// 241 clears the bit values 2, 4 and 8 of actionFlags; 243 later clears 4 and 8.
			this.actionFlags &= 241;
			Vector3 direction = destPos - this.GetPosition();
			direction.y = 0f;
			float distance = direction.magnitude;
			direction.Normalize();
			this.SetRotation(Quaternion.LookRotation(direction, Vector3.up));
			this.MainOffset(destPos);
			BoxCollider boxCollider = this.GetGameObject().collider as BoxCollider;
			DebugLog.AssertCondition(null != boxCollider);
			bool arrived = false;
			while (true)
			{
				// Starting already at the destination ends at once with callback result true.
				if (FloatUtil.IsZero(distance))
				{
					if (callback != null)
					{
						this.PlayStand();
						this.actionFlags &= 243;
						callback(this, true);
					}
					yield break;
				}
				if (null == this.GetGameObject() || this.activeState == null)
				{
					this.characterController.PlayAnimation(this.CurrentStandClipName());
					this.Rig().CrossFadeClip(this.CurrentStandClipName());
					yield break;
				}
				direction = destPos - this.GetPosition();
				direction.y = 0f;
				distance = direction.magnitude;
				direction.Normalize();
				this.SetRotation(Quaternion.LookRotation(direction, Vector3.up));
				float step = Time.smoothDeltaTime * this.MoveSpeed() * 1.5f;
				if (distance < step)
				{
					arrived = true;
					step = distance;
				}
				if (couldBreak)
				{
					RaycastHit hit;
					Vector3 position = this.GetPosition();
					// Casts a capsule from the feet up to the collider's height, radius half its
					// width, over this step against every layer but Player and Ground. On a hit
					// the player still takes the step, then reports false and shows the obstacle
					// message.
					if (Physics.CapsuleCast(position, new Vector3(position.x, position.y + boxCollider.size.y, position.z), boxCollider.size.x * 0.5f, direction, out hit, step, obstacleMask))
					{
						DebugLog.Log("CapsuleCast collided " + hit.collider.gameObject, new object[0]);
						this.Translate2(direction * step, true);
						if (callback != null)
						{
							callback(this, false);
							SysMessageController.Popup(this.actionMsgConfig.error_obstacle, PopupMessage.MessageBoxStyle.Default);
						}
						yield break;
					}
				}
				this.Translate2(direction * step, true);
				if (arrived && callback != null)
				{
					this.PlayStand();
					this.actionFlags &= 243;
					callback(this, true);
					yield break;
				}
				yield return null;
			}
		}

		private void OnDisplayLevelChanged()
		{
			this.RefreshTitleFor(this.GetId());
		}

		private void OnClubInfoChanged()
		{
			this.RefreshTitleFor(this.GetId());
		}

		private void OnVipLevelChanged()
		{
			this.RefreshTitleFor(this.GetId());
		}

		/// <summary>
		/// The role id isn't used; the whole title is rebuilt.
		/// </summary>
		private void RefreshTitleFor(long roleId)
		{
			this.RebuildTitleFor(roleId);
		}

		private void RebuildTitleFor(long roleId)
		{
			this.BuildNameTitle();
		}

		public Gender CurrentGender()
		{
			return this.gender;
		}

		private void CurrentGender(Gender value)
		{
			this.gender = value;
		}

		public bool IsMale()
		{
			return this.CurrentGender() == Gender.Male;
		}

		public string DisplayName()
		{
			return this.displayName;
		}

		/// <summary>
		/// Sets the text to the name alone without the level and re-centres it; the level returns
		/// at the next UpdateNameTitle.
		/// </summary>
		public void SetDisplayName(string name)
		{
			this.displayName = name;
			DebugLog.Log("player name = {0} id = {1}", new object[]
			{
				this.displayName,
				this.GetId()
			});
			if (null != this.NameTitle)
			{
				this.NameTitle.guiText.text = this.displayName;
				this.NameTitle.guiText.pixelOffset = new Vector2(-this.NameTitle.guiText.GetScreenRect().width / 2f, 0f);
				this.NameTitle.guiText.material.color = this.nameColor;
			}
		}

		public int PackedValue()
		{
			return this.packedIds;
		}

		public void PackedValue(int value)
		{
			this.packedIds = value;
		}

		/// <summary>
		/// Bits 16 and up; the setter keeps mid and low. With packedIds 66051, setting 4 gives 4
		/// &lt;&lt; 16 | 2 &lt;&lt; 8 | 3 = 262659.
		/// </summary>
		public int HighId
		{
			get
			{
				return this.packedIds >> 16;
			}
			set
			{
				this.packedIds = (value << 16 | this.MidId << 8 | this.LowId);
			}
		}

		/// <summary>
		/// Mask 65280 keeps bits 8 to 15 before shifting down.
		/// </summary>
		public int MidId
		{
			get
			{
				return (this.packedIds & 65280) >> 8;
			}
			set
			{
				this.packedIds = (this.HighId << 16 | value << 8 | this.LowId);
			}
		}

		public int LowId
		{
			get
			{
				return this.packedIds & 255;
			}
			set
			{
				this.packedIds = (this.HighId << 16 | this.MidId << 8 | value);
			}
		}

		public Vector3 SavedPosition
		{
			get
			{
				return this.savedPosition;
			}
			set
			{
				this.savedPosition = value;
			}
		}

		public AnimationController Rig()
		{
			return this.rig;
		}

		public void Rig(AnimationController value)
		{
			this.rig = value;
		}

		public bool IsRigPlaying()
		{
			return this.Rig() != null && this.Rig().IsPlaying;
		}

		/// <summary>
		/// Neck position with HeadOffsetHeight added to y; each axis is written only when it
		/// differs beyond FloatUtil.IsZero. Returns zero without a neck bone.
		/// </summary>
		public Vector3 TrackedPosition
		{
			get
			{
				if (null == this.FollowTransform)
				{
					return Vector3.zero;
				}
				if (!FloatUtil.IsZero(this.FollowTransform.position.x - this.trackedPosition.x))
				{
					this.trackedPosition.x = this.FollowTransform.position.x;
				}
				if (!FloatUtil.IsZero(this.FollowTransform.position.y + HeadOffsetHeight - this.trackedPosition.y))
				{
					this.trackedPosition.y = this.FollowTransform.position.y + HeadOffsetHeight;
				}
				if (!FloatUtil.IsZero(this.FollowTransform.position.z - this.trackedPosition.z))
				{
					this.trackedPosition.z = this.FollowTransform.position.z;
				}
				return this.trackedPosition;
			}
		}

		/// <summary>
		/// The first read copies the neck position; later reads adjust each axis through
		/// FloatUtil.MoveHalfway when the difference isn't negligible. Shares the trackedPosition
		/// field with TrackedPosition and returns MaxVector without a neck bone.
		/// </summary>
		public Vector3 SyncPosition
		{
			get
			{
				if (null == this.FollowTransform)
				{
					return Defaults.MaxVector;
				}
				if (FloatUtil.IsUnset(this.trackedPosition))
				{
					this.trackedPosition = this.FollowTransform.position;
				}
				else
				{
					if (!FloatUtil.IsNegligible(this.FollowTransform.position.x - this.trackedPosition.x))
					{
						FloatUtil.MoveHalfway(ref this.trackedPosition.x, this.FollowTransform.position.x);
					}
					if (!FloatUtil.IsNegligible(this.FollowTransform.position.y - this.trackedPosition.y))
					{
						FloatUtil.MoveHalfway(ref this.trackedPosition.y, this.FollowTransform.position.y);
					}
					if (!FloatUtil.IsNegligible(this.FollowTransform.position.z - this.trackedPosition.z))
					{
						FloatUtil.MoveHalfway(ref this.trackedPosition.z, this.FollowTransform.position.z);
					}
				}
				return this.trackedPosition;
			}
		}

		/// <summary>
		/// Null until the builder has a model root; most members check this before touching the
		/// scene.
		/// </summary>
		public override GameObject GetGameObject()
		{
			if (this.characterController == null || null == this.characterController.ModelRoot())
			{
				return null;
			}
			return this.characterController.ModelRoot();
		}

		public Transform FollowTransform
		{
			get
			{
				if (this.characterController == null)
				{
					return null;
				}
				return this.characterController.NeckBone();
			}
		}

		public short DisplayLevel()
		{
			return this.displayLevel;
		}

		public void DisplayLevel(short value)
		{
			this.displayLevel = value;
			this.OnDisplayLevelChanged();
		}

		public long ClubId()
		{
			return this.clubId;
		}

		public void ClubId(long value)
		{
			this.clubId = value;
			this.OnClubInfoChanged();
		}

		public sbyte ClubTitleKind()
		{
			return this.clubTitleKind;
		}

		public void ClubTitleKind(sbyte value)
		{
			this.clubTitleKind = value;
			this.OnClubInfoChanged();
		}

		public string ClubTitleName()
		{
			return this.clubTitleName;
		}

		public void ClubTitleName(string value)
		{
			this.clubTitleName = value;
			this.OnClubInfoChanged();
		}

		public sbyte ClubBadgeLevel()
		{
			return this.clubBadgeLevel;
		}

		public void ClubBadgeLevel(sbyte value)
		{
			this.clubBadgeLevel = value;
			this.OnClubInfoChanged();
		}

		public string ClubIconName()
		{
			return this.clubIconName;
		}

		public void ClubIconName(string value)
		{
			this.clubIconName = value;
			this.OnClubInfoChanged();
		}

		public AvatarBuilder ActiveController()
		{
			return this.characterController;
		}

		public void ActiveController(AvatarBuilder value)
		{
			this.characterController = value;
		}

		public bool IsNameHidden
		{
			get
			{
				return this.nameHidden;
			}
			private set
			{
				this.nameHidden = value;
			}
		}

		public string CurrentLevelName
		{
			get
			{
				return Application.loadedLevelName;
			}
		}

		public CharacterPresenter Profile
		{
			get
			{
				return this.profile;
			}
			set
			{
				this.profile = value;
			}
		}

		public Vector2 NameSize
		{
			get
			{
				GUIStyle style = GUI.skin.GetStyle("Label");
				this.nameSize = style.CalcSize(new GUIContent(this.displayName));
				this.nameSize = style.CalcScreenSize(this.nameSize);
				return this.nameSize;
			}
		}

		public virtual float MoveSpeed()
		{
			return this.moveSpeed;
		}

		public virtual void MoveSpeed(float value)
		{
			this.moveSpeed = value;
		}

		/// <summary>
		/// Each tick runs idle actions, then blinking, then the subclass OnTick.
		/// </summary>
		public void UpdateTick(float time)
		{
			this.UpdateIdleAction(time);
			this.UpdateBlink(time);
			this.OnTick(time);
		}

		/// <summary>
		/// Clears what the player shows for its current room; the subclasses add their own parts.
		/// </summary>
		public virtual void GetRight()
		{
		}

		protected virtual void OnTick(float time)
		{
		}

		/// <summary>
		/// The first call only starts the timer. The interval counts only while the stand clip
		/// plays and the player isn't busy; any other clip resets it.
		/// </summary>
		private void UpdateBlink(float time)
		{
			if (this.lastBlinkTime < 0f)
			{
				this.lastBlinkTime = time;
				this.blinkInterval = this.NextBlinkInterval(time);
				return;
			}
			if (this.Rig().CurrentClipName == this.CurrentStandClipName() && !this.IsBusy())
			{
				if (time - this.lastBlinkTime >= this.blinkInterval)
				{
					this.StartBlink();
					this.lastBlinkTime = time;
					this.blinkInterval = this.NextBlinkInterval(time);
				}
			}
			else
			{
				this.lastBlinkTime = time;
			}
		}

		/// <summary>
		/// Seeds Random with the whole seconds of time and restores the previous seed afterwards.
		/// The same second always gives the same interval in 2 to 10; time 12.7 uses seed 12.
		/// </summary>
		private float NextBlinkInterval(float time)
		{
			int seed = UnityEngine.Random.seed;
			UnityEngine.Random.seed = (int)time;
			float result = UnityEngine.Random.Range(2f, 10f);
			UnityEngine.Random.seed = seed;
			return result;
		}

		/// <summary>
		/// Riding or walking unlocks movement and resets the timer. After idleInterval of plain
		/// standing an idle clip plays and movement is locked. While locked, PlayStand returns
		/// early, until the controller stops playing.
		/// </summary>
		private void UpdateIdleAction(float time)
		{
			if (this.HasPendingAnim || this.Rig().CurrentClipName == this.CurrentWalkClipName())
			{
				this.SetMovementLocked(false);
				this.lastIdleTime = time;
				return;
			}
			if (this.lastIdleTime < 0f)
			{
				this.lastIdleTime = time;
				this.idleInterval = this.NextIdleInterval(time);
				return;
			}
			if (this.Rig().CurrentClipName == this.CurrentStandClipName() && !this.IsBusy())
			{
				float elapsed = time - this.lastIdleTime;
				if (elapsed >= this.idleInterval)
				{
					this.SetMovementLocked(true);
					this.PlayIdleAction(time);
					this.lastIdleTime = time;
				}
			}
			else
			{
				this.lastIdleTime = time;
			}
			if (this.IsMovementLocked && !this.Rig().IsPlaying)
			{
				this.SetMovementLocked(false);
			}
		}

		/// <summary>
		/// VIP players use the group from privilege 4 unless it is 0. The clip pick and the next
		/// interval both come from the time-seeded Random, whose seed is restored afterwards.
		/// </summary>
		private void PlayIdleAction(float time)
		{
			int seed = UnityEngine.Random.seed;
			UnityEngine.Random.seed = (int)time;
			int groupId = idleConfig.DefaultIdleActionGroupID;
			if (this.VipLevel() > 0)
			{
				groupId = this.GetVipValue(4);
				if (groupId == 0)
				{
					groupId = idleConfig.DefaultIdleActionGroupID;
				}
			}
			string clipName = this.PickIdleAction(groupId);
			this.PlayClipAt(clipName, 1f, WrapMode.Once);
			this.idleInterval = this.NextIdleInterval(time);
			UnityEngine.Random.seed = seed;
		}

		private float NextIdleInterval(float time)
		{
			int seed = UnityEngine.Random.seed;
			UnityEngine.Random.seed = (int)time;
			float result = UnityEngine.Random.Range(idleConfig.IdleActionIntervalTimeMin, idleConfig.IdleActionIntervalTimeMax);
			UnityEngine.Random.seed = seed;
			return result;
		}

		/// <summary>
		/// Falls back to the stand clip when no group has the id; otherwise returns a random entry
		/// from the gender's list.
		/// </summary>
		private string PickIdleAction(int groupId)
		{
			IdleActionGroupList.IdleActionGroup idleActionGroup = null;
			IdleActionGroupList.IdleActionGroup[] groups = idleConfig.groups;
			for (int i = 0; i < groups.Length; i++)
			{
				IdleActionGroupList.IdleActionGroup group = groups[i];
				if (group.id == groupId)
				{
					idleActionGroup = group;
					break;
				}
			}
			if (idleActionGroup == null)
			{
				return this.CurrentStandClipName();
			}
			if (this.CurrentGender() == Gender.Male)
			{
				return idleActionGroup.actions_boy[UnityEngine.Random.Range(0, idleActionGroup.actions_boy.Length)];
			}
			return idleActionGroup.actions_girl[UnityEngine.Random.Range(0, idleActionGroup.actions_girl.Length)];
		}

		public bool IsFlagged()
		{
			return this.flagged;
		}

		public void SetFlagged(bool value)
		{
			this.flagged = value;
		}

		/// <summary>
		/// Does nothing while an idle clip locks movement. Restarts stand when it isn't playing or
		/// the stand effect named by ExtraClipName is missing. When the controller lacks the
		/// current stand clip, plain stand is used.
		/// </summary>
		public void PlayStand()
		{
			if (this.IsMovementLocked)
			{
				return;
			}
			if (this.Rig() == null)
			{
				return;
			}
			if (!this.Rig().IsClipPlaying(this.CurrentStandClipName()) || (!ExtendedString.IsNullOrEmpty(this.ExtraClipName()) && !this.HasNamedGfx(this.ExtraClipName())))
			{
				this.characterController.PlayAnimation(this.CurrentStandClipName());
				this.Rig().WrapMode = WrapMode.Loop;
				if (this.Rig().HasClip(this.CurrentStandClipName()))
				{
					// Swaps the walk effect for the stand effect and plays the clip directly. With
					// a child, it loops the child's stand and returns before SetStandState and the
					// face reset.
					if (!ExtendedString.IsNullOrEmpty(this.ExtraClipName()) && !this.HasNamedGfx(this.ExtraClipName()))
					{
						if (!ExtendedString.IsNullOrEmpty(this.ExtraClipAltName()))
						{
							this.RemoveGfxByName(this.ExtraClipAltName());
						}
						this.PlayGfxByName(this.ExtraClipName());
						this.Rig().PlayClip(this.CurrentStandClipName());
						if (this.childPlayer != null)
						{
							this.childPlayer.PlayStandLoop();
							return;
						}
					}
					else if (this.mountType == AvatarBuilder.MountType.Ride)
					{
						this.Rig().PlayClip(this.CurrentStandClipName());
					}
					else
					{
						this.Rig().CrossFadeClip(this.CurrentStandClipName());
					}
					this.SetStandState();
				}
				else
				{
					if (!this.Rig().HasClip("stand"))
					{
						this.characterController.PlayAnimation("stand");
					}
					if (this.mountType == AvatarBuilder.MountType.Ride)
					{
						this.Rig().PlayClip("stand");
					}
					else
					{
						this.Rig().CrossFadeClip("stand");
					}
				}
			}
			// The child follows through its own PlayStand.
			if (this.childPlayer != null)
			{
				this.childPlayer.PlayStand();
			}
			this.PlayFaceClip(DefaultClip);
		}

		/// <summary>
		/// Mirror of PlayStand for walking, with ExtraClipAltName as the walk effect; there is no
		/// movement-lock check here.
		/// </summary>
		public void PlayWalk()
		{
			if (!this.Rig().IsClipPlaying(this.CurrentWalkClipName()) || (!ExtendedString.IsNullOrEmpty(this.ExtraClipAltName()) && !this.HasNamedGfx(this.ExtraClipAltName())))
			{
				this.characterController.PlayAnimation(this.CurrentWalkClipName());
				this.Rig().SetWrapMode(this.CurrentWalkClipName(), WrapMode.Loop);
				if (!ExtendedString.IsNullOrEmpty(this.ExtraClipAltName()) && !this.HasNamedGfx(this.ExtraClipAltName()))
				{
					if (!ExtendedString.IsNullOrEmpty(this.ExtraClipName()))
					{
						this.RemoveGfxByName(this.ExtraClipName());
					}
					this.PlayGfxByName(this.ExtraClipAltName());
					this.Rig().PlayClip(this.CurrentWalkClipName());
					if (this.childPlayer != null)
					{
						this.childPlayer.PlayWalkLoop();
					}
					return;
				}
				if (this.mountType == AvatarBuilder.MountType.Ride)
				{
					this.Rig().PlayClip(this.CurrentWalkClipName());
				}
				else
				{
					this.Rig().CrossFadeClip(this.CurrentWalkClipName());
				}
				this.SetMoveState();
			}
			if (this.childPlayer != null)
			{
				this.childPlayer.PlayWalk();
			}
		}

		/// <summary>
		/// Loops the walk clip without cross-fade or effect checks; a parent calls this on its
		/// child when it switches effects.
		/// </summary>
		public void PlayWalkLoop()
		{
			this.characterController.PlayAnimation(this.CurrentWalkClipName());
			this.Rig().WrapMode = WrapMode.Loop;
			this.Rig().PlayClip(this.CurrentWalkClipName());
		}

		public void PlayStandLoop()
		{
			this.characterController.PlayAnimation(this.CurrentStandClipName());
			this.Rig().WrapMode = WrapMode.Loop;
			this.Rig().PlayClip(this.CurrentStandClipName());
		}

		private void SetMoveState()
		{
			this.ActiveController().ChangeModelState(tp_GFXStateController.StateType.Move);
		}

		private void SetStandState()
		{
			this.ActiveController().ChangeModelState(tp_GFXStateController.StateType.Stand);
		}

		/// <summary>
		/// Colour from privilege 0 for the stored choice, or white when none is stored.
		/// </summary>
		public Color GetVipColor()
		{
			if (this.vipChoices.ContainsKey(0))
			{
				int index = this.vipChoices[0];
				Color color = (this.CurrentGender() == Gender.Male) ? ColorHelper.ToColor(vipConfig.privileges[0].male_values[index]) : ColorHelper.ToColor(vipConfig.privileges[0].female_values[index]);
				return color;
			}
			return Color.white;
		}

		public override long GetId()
		{
			return this.Id;
		}

		/// <summary>
		/// For the local player, re-registers in ItemRegistry: the old id is removed before the
		/// change, then the player is added and set as holder.
		/// </summary>
		public override void SetId(long id)
		{
			if (this is LocalPlayer)
			{
				ItemRegistry.GetInstance().RemoveById(this.Id);
			}
			this.Id = id;
			if (this is LocalPlayer)
			{
				ItemRegistry.GetInstance().Add(this);
				LocalPlayer localPlayer = this as LocalPlayer;
				ItemRegistry.GetInstance().SetHolder(localPlayer);
			}
		}

		public byte ActionFlags()
		{
			return this.actionFlags;
		}

		public void ActionFlags(byte value)
		{
			this.actionFlags = value;
		}

		public PlayerRole SceneKind()
		{
			return this.sceneKind;
		}

		public void SceneKind(PlayerRole value)
		{
			this.sceneKind = value;
		}

		public GameObject FootShadow
		{
			get
			{
				return this.footShadow;
			}
			set
			{
				this.footShadow = value;
			}
		}

		public Vector3 MainOffset()
		{
			return this.mainOffset;
		}

		public void MainOffset(Vector3 value)
		{
			this.mainOffset = value;
		}

		public Vector3 AltOffset()
		{
			return this.altOffset;
		}

		public void AltOffset(Vector3 value)
		{
			this.altOffset = value;
		}

		public Vector3 BaseOffset()
		{
			return this.baseOffset;
		}

		public void BaseOffset(Vector3 value)
		{
			this.baseOffset = value;
		}

		public bool PositionDirty()
		{
			return this.positionDirty;
		}

		/// <summary>
		/// Also records the current position in mainOffset.
		/// </summary>
		public void PositionDirty(bool value)
		{
			this.positionDirty = value;
			this.MainOffset(this.GetPosition());
		}

		protected bool IsMovementLocked
		{
			get
			{
				return this.movementLocked;
			}
		}

		public void SetMovementLocked(bool locked)
		{
			this.movementLocked = locked;
		}

		/// <summary>
		/// True while the builder has a ride item; UpdateIdleAction then skips idle actions.
		/// </summary>
		protected bool HasPendingAnim
		{
			get
			{
				return null != this.characterController.GetRideItem();
			}
		}

		public int VipLevel()
		{
			return this.vipLevel;
		}

		/// <summary>
		/// The local player also finishes its VIP guides; the title is rebuilt for the new level.
		/// </summary>
		public void VipLevel(int value)
		{
			this.vipLevel = value;
			if (this == LocalPlayer.GetInstance())
			{
				PlayerGuideManager2.GetInstance().FinishGuidesOfKind(PlayerGuideManager2.GuideStatusKind.Vip);
			}
			this.OnVipLevelChanged();
		}

		public long SavedRoomId()
		{
			return this.savedRoomId;
		}

		public void SavedRoomId(long value)
		{
			this.savedRoomId = value;
		}

		public Dictionary<int, int> VipChoices()
		{
			return this.vipChoices;
		}

		/// <summary>
		/// Creates MBPlayerSparking on first use with this avatar's materials, then enables or
		/// disables it.
		/// </summary>
		public void SetSparkEnabled(bool enabled)
		{
			GameObject gameObject = this.GetGameObject();
			if (null != gameObject)
			{
				MBPlayerSparking sparking = gameObject.GetComponent<MBPlayerSparking>();
				if (null == sparking)
				{
					sparking = gameObject.AddComponent<MBPlayerSparking>();
					sparking.Init(this.GetMaterials());
				}
				sparking.enabled = enabled;
			}
		}

		public void ResetStandClip()
		{
			this.CurrentStandClipName(this.defaultStandClip);
		}

		public void ResetWalkClip()
		{
			this.CurrentWalkClipName(this.defaultWalkClip);
		}

		public bool IsAnimationActive()
		{
			return this.characterController != null && this.Rig() != null && !this.Rig().IsDetached;
		}

		/// <summary>
		/// If the current stand clip is still the old default, it follows the new one; a temporary
		/// clip such as the mall clip is kept. With current and default both stand, setting
		/// vip_stand makes current vip_stand too.
		/// </summary>
		public string DefaultStandClip
		{
			get
			{
				return this.defaultStandClip;
			}
			set
			{
				if (this.defaultStandClip == this.CurrentStandClipName())
				{
					this.CurrentStandClipName(value);
				}
				this.defaultStandClip = value;
			}
		}

		/// <summary>
		/// Same rule as DefaultStandClip, for the walk clip.
		/// </summary>
		public string DefaultWalkClip
		{
			get
			{
				return this.defaultWalkClip;
			}
			set
			{
				if (this.defaultWalkClip == this.CurrentWalkClipName())
				{
					this.CurrentWalkClipName(value);
				}
				this.defaultWalkClip = value;
			}
		}

		public string CurrentStandClipName()
		{
			return this.currentStandClip;
		}

		public void CurrentStandClipName(string value)
		{
			this.currentStandClip = value;
		}

		public string CurrentWalkClipName()
		{
			return this.currentWalkClip;
		}

		public void CurrentWalkClipName(string value)
		{
			this.currentWalkClip = value;
		}

		public string ExtraClipName()
		{
			return this.extraClipName;
		}

		public void ExtraClipName(string value)
		{
			this.extraClipName = value;
		}

		public string ExtraClipAltName()
		{
			return this.extraClipAltName;
		}

		public void ExtraClipAltName(string value)
		{
			this.extraClipAltName = value;
		}

		public DanceRole ActionContext()
		{
			return this.actionContext;
		}

		public void ActionContext(DanceRole value)
		{
			this.actionContext = value;
		}

		public byte ActionFlagsValue
		{
			get
			{
				return this.actionFlags;
			}
		}

		public BabyController RigLink()
		{
			return this.boneRig;
		}

		public void RigLink(BabyController value)
		{
			this.boneRig = value;
		}

		/// <summary>
		/// Passed to ForEach in CreateShadowModel to strip every script from the clone at once.
		/// </summary>
		private static void DestroyBehaviour(MonoBehaviour behaviour)
		{
			UnityEngine.Object.DestroyImmediate(behaviour);
		}

		/// <summary>
		/// Render condition for the badge texture: logs and always allows it to show.
		/// </summary>
		private static bool OnBadgeShown()
		{
			Debug.Log("HeadClubBadge Showed!");
			return true;
		}
	}
}
