/*
 * Keeps the game's UI dialogs in order through a lazily created singleton. Creating it hooks the
 * static show, hide, hide-logic and release events of MBDlgBase, so every dialog reports to it.
 * Showing a dialog pushes it onto one of four depth zones, each a DialogStack that hands out
 * far-plane Z values in front of the UI camera, and claims its exclusive mutex slots; hiding and
 * release undo this. It also pools modal backing panels per modal type and re-evaluates keyed
 * visibility rules whenever slots change. It loads UI levels on demand by mapping a component type
 * to a level name, then caches the component once the level registers it through CacheComponent.
 * Static helpers tear everything down for a full game reset and register the message handlers
 * again afterward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Activities;
using ActivityControllers;
using App.Layout;
using Gameplay;
using ListItems;
using UnityEngine;

namespace DanceGame
{
	public class DialogManager
	{
	    /// <summary>
	    /// Selects which UI layers receive input in SetInputMode; Disabled leaves only layer UI2
	    /// able to receive events.
	    /// </summary>
	    public enum InputMode
	    {
	        Enabled,
	        Disabled,
	    }

	    /// <summary>
	    /// A single visibility test; a rule counts as active when any of its tests returns true.
	    /// </summary>
	    public delegate bool Condition2();

	    /// <summary>
	    /// Called with the new state each time a rule's result flips, and with false when rules are
	    /// reset while active.
	    /// </summary>
	    public delegate void VisibilityChangedHandler(bool visible);

	    /// <summary>
	    /// Keyed set of conditions tracked by EvaluateVisibilityRules; IsActive holds the last
	    /// evaluated result so OnChanged only fires on transitions.
	    /// </summary>
	    private class VisibilityRule
	    {
	        public List<Condition2> Conditions;

	        public VisibilityChangedHandler OnChanged;

	        public bool IsActive;

	        /// <summary>
	        /// Stops at the first true condition. A condition that throws is treated as false and
	        /// the next one is tried, so an empty list, or one whose conditions all throw or return
	        /// false, yields false.
	        /// </summary>
	        public bool Evaluate()
	        {
	            foreach (Condition2 condition in this.Conditions)
	            {
	                try
	                {
	                    if (condition())
	                    {
	                        return true;
	                    }
	                }
	                catch (Exception)
	                {
	                }
	            }
	            return false;
	        }
	    }

	    /// <summary>
	    /// One depth zone: a stack of dialogs, last pushed on top, each given a far-plane Z taken
	    /// from the range maxZ down to minZ. Both enumerators yield top to bottom and skip entries
	    /// that compare equal to null, which includes destroyed Unity objects.
	    /// </summary>
	    private class DialogStack : IEnumerable, IEnumerable<MBDlgBase>
	    {
	        private Dictionary<string, MBDlgBase> dialogsByName = new Dictionary<string, MBDlgBase>();

	        private List<MBDlgBase> dialogs = new List<MBDlgBase>();

	        private float minZ;

	        private float maxZ;

	        /// <summary>
	        /// Z for the next pushed dialog; starts at maxZ and drops by each pushed dialog's
	        /// Thickness.
	        /// </summary>
	        private float nextZ;

	        public DialogStack(float minZ, float maxZ)
	        {
	            this.maxZ = maxZ;
	            this.minZ = minZ;
	            this.nextZ = this.maxZ;
	        }

	        IEnumerator IEnumerable.GetEnumerator()
	        {
	            // Walks by index from the end rather than with a List enumerator, so a dialog that
	            // removes itself from this stack during the caller's loop does not raise a
	            // collection-modified exception.
	            for (int i = this.dialogs.Count - 1; i >= 0; i--)
	            {
	                if (this.dialogs[i] != null)
	                {
	                    yield return this.dialogs[i];
	                }
	            }
	            yield break;
	        }

	        IEnumerator<MBDlgBase> IEnumerable<MBDlgBase>.GetEnumerator()
	        {
	            for (int i = this.dialogs.Count - 1; i >= 0; i--)
	            {
	                if (this.dialogs[i] != null)
	                {
	                    yield return this.dialogs[i];
	                }
	            }
	            yield break;
	        }

	        /// <summary>
	        /// Drops null entries, such as dialogs whose objects were destroyed without being
	        /// removed; Peek, GetCount and Rearrange call this first so they never see them.
	        /// </summary>
	        private void Compact()
	        {
	            for (int i = this.dialogs.Count - 1; i >= 0; i--)
	            {
	                if (this.dialogs[i] == null)
	                {
	                    this.dialogs.RemoveAt(i);
	                }
	            }
	        }

	        public MBDlgBase Peek()
	        {
	            this.Compact();
	            if (this.dialogs.Count == 0)
	            {
	                return null;
	            }
	            return this.dialogs[this.dialogs.Count - 1];
	        }

	        public int GetCount()
	        {
	            this.Compact();
	            return this.dialogs.Count;
	        }

	        /// <summary>
	        /// Pushing the dialog already on top does nothing. A dialog whose name is already
	        /// present is taken out first, so it moves to the top instead of appearing twice.
	        /// </summary>
	        public void Push(MBDlgBase dialog)
	        {
	            if (this.dialogs.Count > 0 && this.dialogs[this.dialogs.Count - 1] == dialog)
	            {
	                return;
	            }
	            if (this.dialogsByName.ContainsKey(dialog.Param.Name))
	            {
	                this.dialogsByName.Remove(dialog.Param.Name);
	                this.dialogs.Remove(dialog);
	            }
	            // Example with maxZ 999.9, minZ 800 and dialogs 50 thick: the first gets far plane
	            // 999.9, the second 949.9, the third 899.9, the fourth 849.9, after which nextZ is
	            // 799.9, below minZ, so Rearrange runs.
	            dialog.SetFarPlaneZ(this.nextZ);
	            this.nextZ -= dialog.Thickness;
	            this.dialogs.Add(dialog);
	            this.dialogsByName.Add(dialog.Param.Name, dialog);
	            if (this.nextZ < this.minZ)
	            {
	                this.Rearrange();
	            }
	        }

	        /// <summary>
	        /// When the removed dialog is on top, matched by name, nextZ moves back to just in
	        /// front of the dialog beneath (its ZValue minus its Thickness), or to maxZ if none
	        /// remains, so the next push reuses the freed depth. Removing a lower dialog leaves
	        /// nextZ unchanged.
	        /// </summary>
	        public void Remove(MBDlgBase dialog)
	        {
	            if (this.dialogs.Count > 0 && dialog.Name == this.dialogs[this.dialogs.Count - 1].Name)
	            {
	                this.nextZ = this.maxZ;
	                if (this.dialogs.Count > 1)
	                {
	                    this.nextZ = this.dialogs[this.dialogs.Count - 2].ZValue - this.dialogs[this.dialogs.Count - 2].Thickness;
	                }
	            }
	            this.dialogs.Remove(dialog);
	            this.dialogsByName.Remove(dialog.Name);
	        }

	        public void Clear()
	        {
	            this.nextZ = this.maxZ;
	            this.dialogsByName.Clear();
	            this.dialogs.Clear();
	        }

	        /// <summary>
	        /// Repacks every dialog from maxZ downward in stack order. Continuing the Push example,
	        /// the total thickness 200 exceeds the range 199.9, so the bottom dialog, dialogs[0],
	        /// is removed and hidden, an error is logged, and the method recurses; with 150 left
	        /// the three remaining dialogs get 999.9, 949.9 and 899.9 and nextZ becomes 849.9.
	        /// </summary>
	        private void Rearrange()
	        {
	            this.Compact();
	            float num = 0f;
	            for (int i = this.dialogs.Count - 1; i >= 0; i--)
	            {
	                num += this.dialogs[i].Thickness;
	            }
	            if (num > this.maxZ - this.minZ)
	            {
	                MBDlgBase mBDlgBase = this.dialogs[0];
	                this.Remove(mBDlgBase);
	                mBDlgBase.Show(false);
	                Debug.LogError("Exceeded max range when do zorder, abandone one dialog");
	                this.Rearrange();
	                return;
	            }
	            float num2 = this.maxZ;
	            for (int j = 0; j < this.dialogs.Count; j++)
	            {
	                this.dialogs[j].SetFarPlaneZ(num2);
	                num2 -= this.dialogs[j].Thickness;
	            }
	            this.nextZ = num2;
	        }
	    }

	    /// <summary>
	    /// Layer names for background UI and dialogs; SetInputMode, PrepareModalLayers and
	    /// InitializeCameras use the same names as literals.
	    /// </summary>
	    public const string BackgroundLayer = "UI1";

		public const string DialogLayer = "UI2";

		/// <summary>
		/// Template per modal type, filled by PrepareModalLayers; the None type maps to null.
		/// </summary>
		private Dictionary<MBDlgBase.ModalType, GameObject> modalTemplates;

		/// <summary>
		/// Inactive panels returned by ReleaseModalPanel, reused before any new one is
		/// instantiated.
		/// </summary>
		private Dictionary<MBDlgBase.ModalType, Stack<GameObject>> modalPool;

		/// <summary>
		/// Panels currently handed out, keyed by the caller's key.
		/// </summary>
		private Dictionary<string, GameObject> activeModals;

		private readonly string modalRootName;

		private readonly string modalLevelName;

		public static readonly float ZPrecision;

		/// <summary>
		/// Exclusive slots indexed by the integer value of MBDialog.MutexSlot; a slot holds one
		/// dialog, and showing another dialog that claims it hides the holder.
		/// </summary>
		private MBDlgBase[] mutexSlots = new MBDlgBase[1];

		private Dictionary<string, VisibilityRule> visibilityRules = new Dictionary<string, VisibilityRule>();

		/// <summary>
		/// Registered root objects, shared statically; the list keeps registration order and the
		/// dictionary gives lookup by root name, and AddRoot, ReleaseAllRoots and CloseRoot change
		/// both together.
		/// </summary>
		private static List<MBRootBase> roots;

		private static Dictionary<string, MBRootBase> rootsByName;

		/// <summary>
		/// Priority per normalized, lower-cased level name, set by SetLevelPriorities.
		/// </summary>
		private static Dictionary<string, int> levelPriorities;

		/// <summary>
		/// Last registered component of each type, filled by CacheComponent; cachedRoots holds the
		/// topmost transform above it.
		/// </summary>
		private Dictionary<Type, Component> cachedComponents = new Dictionary<Type, Component>();

		/// <summary>
		/// Maps a UI component type to the name of the level that contains it, filled once in
		/// RegisterUiLevels.
		/// </summary>
		private Dictionary<Type, string> uiLevels = new Dictionary<Type, string>();

		/// <summary>
		/// Level names with a load in progress; EnsureUIsWithCallback sets and removes entries, and
		/// clearing the map during a load makes that load discard its result.
		/// </summary>
		private Dictionary<string, bool> loadingLevels = new Dictionary<string, bool>();

		private Dictionary<Type, Transform> cachedRoots = new Dictionary<Type, Transform>();

		/// <summary>
		/// One DialogStack per zone, index 0 to MaxZoneIndex, built in InitializeCameras.
		/// </summary>
		private DialogStack[] zones = new DialogStack[4];

		/// <summary>
		/// Every shown dialog in show order; AddToZone appends and RemoveFromZone removes one
		/// occurrence.
		/// </summary>
		private List<MBDlgBase> openDialogs = new List<MBDlgBase>();

		public bool IsInputEnabled = true;

		private static DialogManager instance;

		/// <summary>
		/// Registry of dialogs added through AddDialog, by name and in order; the release event
		/// removes entries.
		/// </summary>
		private Dictionary<string, MBDlgBase> dialogsByName = new Dictionary<string, MBDlgBase>();

		private List<MBDlgBase> dialogs = new List<MBDlgBase>();

		private static MessageBus.MessageHandler exitHandler;

		static DialogManager()
		{
			DialogManager.roots = new List<MBRootBase>();
			DialogManager.rootsByName = new Dictionary<string, MBRootBase>();
			DialogManager.levelPriorities = new Dictionary<string, int>();
			DialogManager.ZPrecision = 0.0001f;
		}

		/// <summary>
		/// Runs once, from Instance(). Assigning the static MBDlgBase events here routes every
		/// dialog's show, hide, hide-logic and release to this instance, and InitializeCameras
		/// builds the zones that AddToZone needs before any dialog is shown.
		/// </summary>
		private DialogManager()
		{
			this.modalTemplates = new Dictionary<MBDlgBase.ModalType, GameObject>();
			this.modalPool = new Dictionary<MBDlgBase.ModalType, Stack<GameObject>>();
			this.activeModals = new Dictionary<string, GameObject>();
			this.modalRootName = "UIRoot_modalPanelBack";
			this.modalLevelName = "UImodalPanelBack";
			MBDlgBase.OnShow = new MBDlgBase.DialogEventDelegate(this.OnDialogShow);
			MBDlgBase.OnHide = new MBDlgBase.DialogEventDelegate(this.OnDialogHide);
			MBDlgBase.OnReleaseDlg = new MBDlgBase.DialogEventDelegate(this.OnDialogRelease);
			MBDlgBase.OnHideLogic = new MBDlgBase.DialogEventDelegate(this.OnDialogHideLogic);
			this.InitializeCameras();
			this.RegisterUiLevels();
		}

		/// <summary>
		/// Returns the panel already held under key if there is one; otherwise reuses a pooled
		/// panel of that type or instantiates one from its template. A type without a template gets
		/// an empty object stored as its template; a type whose template is null, such as None
		/// after PrepareModalLayers, gets a new empty object each time without storing it. New and
		/// pooled panels come back inactive.
		/// </summary>
		public GameObject AcquireModalPanel(string key, MBDlgBase.ModalType type)
		{
			GameObject result;
			if (this.activeModals.ContainsKey(key))
			{
				result = this.activeModals[key];
			}
			else
			{
				GameObject gameObject = null;
				Stack<GameObject> stack = null;
				if (!this.modalPool.TryGetValue(type, out stack))
				{
					stack = new Stack<GameObject>();
					this.modalPool.Add(type, stack);
				}
				if (stack.Count == 0)
				{
					GameObject gameObject2 = null;
					bool flag = false;
					if (!this.modalTemplates.TryGetValue(type, out gameObject2))
					{
						gameObject2 = null;
						flag = true;
					}
					if (gameObject2 == null)
					{
						gameObject2 = new GameObject("fake modal");
					}
					if (flag)
					{
						this.modalTemplates.Add(type, gameObject2);
					}
					gameObject = UnityEngine.Object.Instantiate(gameObject2);
					// Tagging the copy with its type lets ReleaseModalPanel return it to the
					// matching pool.
					UIModalPanel uIModalPanel = gameObject.AddComponent<UIModalPanel>();
					uIModalPanel.Type = type;
					NGUITools.SetActive(gameObject, false);
				}
				else
				{
					gameObject = stack.Pop();
				}
				// Keeps the panel alive across scene loads, since the pool outlives any one scene.
				UnityEngine.Object.DontDestroyOnLoad(gameObject);
				this.activeModals.Add(key, gameObject);
				result = gameObject;
			}
			return result;
		}

		/// <summary>
		/// Pools the panel by the type on its UIModalPanel and deactivates it; a panel without one
		/// is tagged Black. The key is only removed from activeModals, not checked against the
		/// panel.
		/// </summary>
		public void ReleaseModalPanel(string key, GameObject panel)
		{
			UIModalPanel uIModalPanel = panel.GetComponent<UIModalPanel>();
			if (uIModalPanel == null)
			{
				uIModalPanel = panel.AddComponent<UIModalPanel>();
				uIModalPanel.Type = MBDlgBase.ModalType.Black;
			}
			Stack<GameObject> stack = null;
			if (!this.modalPool.TryGetValue(uIModalPanel.Type, out stack))
			{
				stack = new Stack<GameObject>();
				this.modalPool.Add(uIModalPanel.Type, stack);
			}
			this.activeModals.Remove(key);
			stack.Push(panel);
			NGUITools.SetActive(panel, false);
		}

		private void ReleaseAllModalPanels()
		{
			// Iterates a copy, because ReleaseModalPanel removes entries from activeModals.
			using (List<KeyValuePair<string, GameObject>>.Enumerator enumerator = new List<KeyValuePair<string, GameObject>>(this.activeModals).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, GameObject> keyValuePair = enumerator.Current;
					this.ReleaseModalPanel(keyValuePair.Key, keyValuePair.Value);
				}
			}
		}

		/// <summary>
		/// Coroutine that loads the modal panel level and builds three templates: the loaded root
		/// for Black, a new full-screen collider object on layer UI1 for Transparent, and null for
		/// None. If the root object already exists in the scene it returns at once. One pass adds
		/// three entries, so the loop body runs once.
		/// </summary>
		public IEnumerator PrepareModalLayers()
		{
			if (GameObject.Find(this.modalRootName) != null)
			{
				yield break;
			}
			while (this.modalTemplates.Count == 0)
			{
				// The two loads run in sequence, and the extra yield waits a frame before
				// GameObject.Find looks for the level's root.
				yield return Game.StartCoroutine(UiLoader.LoadLevelWithFlag(this.modalLevelName, false));
				yield return Game.StartCoroutine(UiLoader.LoadLevel(this.modalLevelName));
				yield return null;
				GameObject panel = GameObject.Find(this.modalRootName);
				this.modalTemplates.Add(MBDlgBase.ModalType.Black, panel);
				panel = new GameObject("TransparentModalPanel");
				BoxCollider boxCollider = panel.AddComponent<BoxCollider>();
				UIStretch stretch = panel.AddComponent<UIStretch>();
				boxCollider.size = new Vector3(1f, 1f, 0f);
				boxCollider.center = new Vector3(0f, 0f, 0f);
				panel.transform.position = new Vector3(0f, 0f, 0f);
				stretch.style = UIStretch.StretchStyle.d;
				panel.layer = LayerMask.NameToLayer("UI1");
				NGUITools.SetActive(panel, false);
				this.modalTemplates.Add(MBDlgBase.ModalType.Transparent, panel);
				this.modalTemplates.Add(MBDlgBase.ModalType.None, null);
			}
			// Templates are kept inactive and persistent so instantiated copies start hidden and
			// survive scene changes.
			foreach (KeyValuePair<MBDlgBase.ModalType, GameObject> entry in this.modalTemplates)
			{
				if (entry.Value != null)
				{
					NGUITools.SetActive(entry.Value, false);
					UnityEngine.Object.DontDestroyOnLoad(entry.Value);
				}
			}
		}

		/// <summary>
		/// Hides and clears the holder of each slot the dialog claims, unless that holder has the
		/// same Name, so showing a dialog again does not hide itself.
		/// </summary>
		private void CloseMutexConflicts(MBDlgBase dialog)
		{
			for (int i = 0; i < dialog.Param.Mutex.Length; i++)
			{
				if (dialog.Param.Mutex[i] != MBDialog.MutexSlot.NoMutex)
				{
					if (this.mutexSlots[(int)dialog.Param.Mutex[i]] != null && this.mutexSlots[(int)dialog.Param.Mutex[i]].Name != dialog.Name)
					{
						this.mutexSlots[(int)dialog.Param.Mutex[i]].Show(false);
						this.mutexSlots[(int)dialog.Param.Mutex[i]] = null;
					}
				}
			}
		}

		/// <summary>
		/// Called on each show. Visibility rules are re-evaluated before the slots change, and a
		/// dialog with an empty Mutex array stops there.
		/// </summary>
		private void OccupyMutexSlots(MBDlgBase dialog)
		{
			this.EvaluateVisibilityRules();
			if (dialog.Param.Mutex.Length == 0)
			{
				return;
			}
			this.CloseMutexConflicts(dialog);
			for (int i = 0; i < dialog.Param.Mutex.Length; i++)
			{
				if (dialog.Param.Mutex[i] != MBDialog.MutexSlot.NoMutex)
				{
					this.mutexSlots[(int)dialog.Param.Mutex[i]] = dialog;
				}
			}
		}

		/// <summary>
		/// Called on the hide-logic event; frees each slot the dialog claims, whether or not it
		/// still holds it.
		/// </summary>
		private void ReleaseMutexSlots(MBDlgBase dialog)
		{
			this.EvaluateVisibilityRules();
			if (dialog.Param.Mutex.Length == 0)
			{
				return;
			}
			for (int i = 0; i < dialog.Param.Mutex.Length; i++)
			{
				if (dialog.Param.Mutex[i] != MBDialog.MutexSlot.NoMutex)
				{
					this.mutexSlots[(int)dialog.Param.Mutex[i]] = null;
				}
			}
		}

		/// <summary>
		/// Empties all mutex slots, then tells each active rule it is now false before discarding
		/// all rules, so listeners are not left in the shown state.
		/// </summary>
		private void ResetVisibilityState()
		{
			for (int i = 0; i < this.mutexSlots.Length; i++)
			{
				this.mutexSlots[i] = null;
			}
			using (Dictionary<string, VisibilityRule>.Enumerator enumerator = this.visibilityRules.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, VisibilityRule> keyValuePair = enumerator.Current;
					if (keyValuePair.Value.IsActive)
					{
						keyValuePair.Value.OnChanged(false);
					}
				}
			}
			this.visibilityRules.Clear();
		}

		/// <summary>
		/// Re-runs every rule and calls OnChanged only for rules whose result differs from the
		/// stored IsActive.
		/// </summary>
		private void EvaluateVisibilityRules()
		{
			using (Dictionary<string, VisibilityRule>.Enumerator enumerator = this.visibilityRules.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, VisibilityRule> keyValuePair = enumerator.Current;
					bool flag = keyValuePair.Value.Evaluate();
					if (keyValuePair.Value.IsActive != flag)
					{
						keyValuePair.Value.IsActive = flag;
						keyValuePair.Value.OnChanged(flag);
					}
				}
			}
		}

		/// <summary>
		/// A key already registered is ignored and keeps its first rule. The initial result is
		/// stored without calling OnChanged, so the handler is first called on a later change.
		/// </summary>
		private void AddVisibilityRule(string key, List<Condition2> conditions, VisibilityChangedHandler onChanged)
		{
			if (!this.visibilityRules.ContainsKey(key))
			{
				VisibilityRule rule = new VisibilityRule();
				rule.Conditions = conditions;
				rule.OnChanged = onChanged;
				rule.IsActive = rule.Evaluate();
				this.visibilityRules.Add(key, rule);
			}
		}

		private void RemoveVisibilityRule(string key)
		{
			this.visibilityRules.Remove(key);
		}

		public void ClearVisibilityRules()
		{
			this.ResetVisibilityState();
		}

		public void RegisterVisibilityRule(string key, List<Condition2> conditions, VisibilityChangedHandler onChanged)
		{
			this.AddVisibilityRule(key, conditions, onChanged);
		}

		public void UnregisterVisibilityRule(string key)
		{
			this.RemoveVisibilityRule(key);
		}

		public void RefreshVisibility()
		{
			this.EvaluateVisibilityRules();
		}

		/// <summary>
		/// Only the Normal zone is checked; true if any shown dialog there accepts back-button
		/// messages.
		/// </summary>
		public bool HasActiveBackHandler()
		{
			foreach (MBDlgBase current in Instance().GetZoneDialogs(MBDialog.DialogZone.Normal))
			{
				if (current.RecieveBackButtonMessage)
				{
					if (current.IsShow())
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Registration is by name; a second root with the same name is ignored.
		/// </summary>
		private static void AddRoot(string name, MBRootBase root)
		{
			if (DialogManager.rootsByName.ContainsKey(name))
			{
				return;
			}
			DialogManager.roots.Add(root);
			DialogManager.rootsByName.Add(name, root);
		}

		/// <summary>
		/// Releases each live root, then forgets them all; entries whose object is already
		/// destroyed are skipped.
		/// </summary>
		private static void ReleaseAllRoots()
		{
			using (Dictionary<string, MBRootBase>.Enumerator enumerator = DialogManager.rootsByName.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, MBRootBase> keyValuePair = enumerator.Current;
					if (keyValuePair.Value != null && keyValuePair.Value.gameObject != null)
					{
						keyValuePair.Value.Release();
					}
				}
			}
			DialogManager.roots.Clear();
			DialogManager.rootsByName.Clear();
		}

		/// <summary>
		/// Used by CloseRoot for each dialog of the root; the dialog is hidden before Release and
		/// then removed from both registry collections.
		/// </summary>
		private void ReleaseDialog(MBDlgBase dialog)
		{
			dialog.NoTweenerThisTime = true;
			dialog.Show(false);
			dialog.Release();
			this.dialogs.Remove(dialog);
			this.dialogsByName.Remove(dialog.name);
		}

		/// <summary>
		/// Hides every dialog of the root, releases each, and unregisters the root. A null root
		/// does nothing.
		/// </summary>
		public void CloseRoot(MBRootBase root)
		{
			if (root == null)
			{
				return;
			}
			root.ShowAll(false);
			using (Dictionary<string, MBDlgBase>.Enumerator enumerator = root.AllDlg.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, MBDlgBase> keyValuePair = enumerator.Current;
					this.ReleaseDialog(keyValuePair.Value);
				}
			}
			DialogManager.roots.Remove(root);
			DialogManager.rootsByName.Remove(root.name);
		}

		/// <summary>
		/// levels and priorities are parallel lists, so priorities needs at least levels.Count
		/// entries. Keys are stored without the bundle prefix and lower-cased, and a repeated level
		/// overwrites its earlier priority.
		/// </summary>
		public void SetLevelPriorities(List<string> levels, List<int> priorities)
		{
			for (int i = 0; i < levels.Count; i++)
			{
				string text = NameFormatter.GetResNameWithoutBundle(levels[i]).ToLower();
				DialogManager.levelPriorities[text] = priorities[i];
			}
		}

		/// <summary>
		/// The name is looked up as given, so it must already be in the normalized lower-case form
		/// SetLevelPriorities stores; an unknown name logs an error and gives 0.
		/// </summary>
		public int GetLevelPriority(string level)
		{
			if (DialogManager.levelPriorities.ContainsKey(level))
			{
				return DialogManager.levelPriorities[level];
			}
			Debug.LogError("get level priority, but the level is not exist, level name is " + level);
			return 0;
		}

		public static bool IsDialogShowing(string name)
		{
			return DialogManager.Instance() != null && DialogManager.Instance().IsShowing(name);
		}

		public static MBDlgBase FindDialog(string name)
		{
			if (DialogManager.Instance() != null)
			{
				return DialogManager.Instance().FindDialogByName(name);
			}
			return null;
		}

		public static MBDlgBase GetTopDialog(MBDialog.DialogZone zone)
		{
			if (DialogManager.Instance() == null)
			{
				return null;
			}
			return DialogManager.Instance().GetTopDialogInZone(zone);
		}

		public static void RegisterRoot(MBRootBase root)
		{
			DialogManager.AddRoot(root.name, root);
		}

		/// <summary>
		/// Clears visibility rules and zone stacks first, then hides every registered dialog,
		/// finishes its animation, and deactivates every root object. Dialogs stay registered,
		/// unlike in ClearAllDialogs.
		/// </summary>
		public static void HideAllDialogs()
		{
			DialogManager.Instance().ClearVisibilityRules();
			DialogManager.Instance().ClearZones();
			using (List<MBDlgBase>.Enumerator enumerator = DialogManager.Instance().dialogs.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MBDlgBase current = enumerator.Current;
					if (current != null)
					{
						current.Show(false);
						current.EndCurrentAnimation();
					}
				}
			}
			using (List<MBRootBase>.Enumerator enumerator2 = DialogManager.roots.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					MBRootBase current2 = enumerator2.Current;
					if (current2 != null && current2.gameObject != null)
					{
						current2.gameObject.SetActive(false);
					}
				}
			}
			// The chat and play room controllers, when present, have IsReady called; its result is
			// not used.
			ChatRoomController chatController = UIControllerManager.GetUIController<ChatRoomController>("UIChatController");
			if (chatController != null)
			{
				chatController.IsReady();
			}
			PlayRoomController playRoomController = UIControllerManager.GetUIController<PlayRoomController>("UIPlayRoomController");
			if (playRoomController != null)
			{
				playRoomController.IsReady();
			}
		}

		/// <summary>
		/// Full UI reset. The roots are copied first because ClearAllDialogs empties the static
		/// root list, and the copy is then used to destroy the root objects immediately.
		/// </summary>
		public static void ResetGame()
		{
			List<MBRootBase> list = new List<MBRootBase>();
			using (List<MBRootBase>.Enumerator enumerator = DialogManager.roots.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MBRootBase current = enumerator.Current;
					list.Add(current);
				}
			}
			DialogManager.Instance().ClearAllDialogs();
			PlayerGuideManager.Instance().ReleaseGlitters();
			using (List<MBRootBase>.Enumerator enumerator2 = list.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					MBRootBase current2 = enumerator2.Current;
					if (current2 != null && current2.gameObject != null)
					{
						UnityEngine.Object.DestroyImmediate(current2.gameObject);
					}
				}
			}
			Debug.Log("3");
			// After the UI is gone, loader and controller state is reset and MessageBus is
			// cleared; each service then registers its handlers again, and these registrations
			// must follow MessageBus.Clear to survive it.
			UiLoader.MarkPreloadedReady();
			DialogManager.Instance().ClearLoadingLevels();
			UIControllerManager.ClearUIController();
			MessageBus.Clear();
			PlatformObject.GetInstance().InitializeStatus();
			RechargeService.RegisterServiceHandlers();
			ActivityManager.EnsureInstance();
			ActivityManager.GetInstance().RegisterProtocolHandlers();
			NoteStore.GetInstance().RegisterHandlers();
			BabyManager.Instance().Clear();
			BabyManager.Instance().RegisterHandlers();
			TaskManager.GetInstance().RegisterHandlers();
			OnlineSchedule.RegisterHandlers();
			ActivityMainController.RegisterHandlers();
			ItemInventory.RegisterHandlers();
			CourseController.Instance.RegisterHandlers();
			StageManager.GetInstance().RegisterHandlers();
			ArenaManager.GetInstance().RegisterHandlers();
			LotteryDisplay.InitializeDisplayers();
			FriendActionHelper.Reset();
			BuffManager.EnsureInstance();
			BuffManager.GetInstance().Refresh();
			string channel = "Game";
			int messageId = SystemMessageReciever.MSG_PLATFORM_EXIT;
			int timeout = 6000;
			// The exit handler delegate is created once and kept in a static field, so every reset
			// registers the same instance.
			if (DialogManager.exitHandler == null)
			{
				DialogManager.exitHandler = new MessageBus.MessageHandler(DialogManager.OnPlatformExit);
			}
			MessageBus.Register(channel, messageId, timeout, DialogManager.exitHandler);
		}

		/// <summary>
		/// Several types share one level, such as the bag dialogs under UIbag, so one load can
		/// supply more than one cached component. Each type may appear only once, since
		/// Dictionary.Add throws on a repeated key.
		/// </summary>
		private void RegisterUiLevels()
		{
			this.uiLevels.Add(typeof(UIBugFeedBackDlg), "UIbugFeedback");
			this.uiLevels.Add(typeof(UIDlgItemUse), "UIbag");
			this.uiLevels.Add(typeof(UIDlgItemBag), "UIbag");
			this.uiLevels.Add(typeof(UIShopRoot), "UIshop");
			this.uiLevels.Add(typeof(UIStartServerStyleActivityDetailDlg), "UIactivity");
			this.uiLevels.Add(typeof(UIActivityRoot), "UIactivity");
			this.uiLevels.Add(typeof(UIChooseMusicRoot), "UIchooseMusicNew");
			this.uiLevels.Add(typeof(UIMailRoot), "UImail");
			this.uiLevels.Add(typeof(UIMainMenuRoot), "UImaniMenu");
			this.uiLevels.Add(typeof(UIPersonalInfoRoot), "UIpersonalInfo");
			this.uiLevels.Add(typeof(UIPlayerMenuRoot), "UIplayerMenu");
			this.uiLevels.Add(typeof(UIRankRoot), "UILeaderboard");
			this.uiLevels.Add(typeof(UIRechargeRoot), "UIrecharge");
			this.uiLevels.Add(typeof(UIRoleCreateRoomRoot), "UIcreateCharacterNew");
			this.uiLevels.Add(typeof(UISocialRoot), "UIsocial");
			this.uiLevels.Add(typeof(UISystemSettingRoot), "UIoption");
			this.uiLevels.Add(typeof(UITaskRoot), "UItask");
			this.uiLevels.Add(typeof(UITutorialRoot), "UItutorial");
			this.uiLevels.Add(typeof(UIUpdateInfoRoot), "UIupdateInfo");
			this.uiLevels.Add(typeof(UIVIPRoot), "UIvip");
			this.uiLevels.Add(typeof(UIShoppingCartRoot), "UIshoppingCart");
			this.uiLevels.Add(typeof(UIGiveDlg), "UIshoppingCart");
			this.uiLevels.Add(typeof(UIItemRenewDlg), "UIshoppingCart");
			this.uiLevels.Add(typeof(UIFastBuyDlg), "UIshoppingCart");
			this.uiLevels.Add(typeof(UIDlgItemContextMenu), "UIbag");
			this.uiLevels.Add(typeof(UIWaitHallRoot), "UIwaitHallNew");
			this.uiLevels.Add(typeof(UICreateRoomRoot), "UIcreateRoom");
			this.uiLevels.Add(typeof(UIChatRoot), "UIchat");
			this.uiLevels.Add(typeof(UINavigationPageRoot), "UInavigationPage");
			this.uiLevels.Add(typeof(UIWaitingRoomRoot), "UIwaitingRoomNew");
			this.uiLevels.Add(typeof(UIInviteRoot), "UIinvite");
			this.uiLevels.Add(typeof(UITigerLotteryDlg), "UIlottery");
			this.uiLevels.Add(typeof(UICreateDanceSceneRoot), "UIcreateDanceScene");
			this.uiLevels.Add(typeof(UIDlgHiddenBuy), "UIactivity");
			this.uiLevels.Add(typeof(UIWaitingHintRoot), "UIconnecting");
			this.uiLevels.Add(typeof(UICoupleRoot), "UIcouple");
			this.uiLevels.Add(typeof(UISysNotificationRoot), "UIsysNotification");
			this.uiLevels.Add(typeof(UISyntheticRoot), "UIsynthesize");
			this.uiLevels.Add(typeof(UIChapterRoot), "UIlevel");
			this.uiLevels.Add(typeof(UIStarArenaRoot), "UIstarArena");
			this.uiLevels.Add(typeof(UIChapterBadgeShopDlg), "UIlevel");
			this.uiLevels.Add(typeof(UIDlgMessageBox), "UIsysMessage1");
			this.uiLevels.Add(typeof(UISysMessage1Root), "UIsysMessage1");
			this.uiLevels.Add(typeof(UILeftMessageIconDlg), "UIsysMessage1");
			this.uiLevels.Add(typeof(UIScoreListRoot), "UIscoreList");
			this.uiLevels.Add(typeof(UIScoreListLoversRoot), "UIscoreListLover");
			this.uiLevels.Add(typeof(MBRootLogin), "UIlogIn");
			this.uiLevels.Add(typeof(UICoveredSelectRoot), "UIselectCoverCommon");
			this.uiLevels.Add(typeof(UIActivityAdBoardRoot), "UIactivityCatalog");
			this.uiLevels.Add(typeof(UIScoreListStarArena), "UIStarArenaScoreMulti");
			this.uiLevels.Add(typeof(UIScoreListCareerMulti), "UIlevelScoreMulti");
			this.uiLevels.Add(typeof(UIScoreListCareerSingle), "UIlevelScoreSingle");
			this.uiLevels.Add(typeof(UIScoreListStageAward), "UIlevelAward");
			this.uiLevels.Add(typeof(UIClubRoot), "UIassociation");
			this.uiLevels.Add(typeof(UIItemHintDlg), "UItips");
			this.uiLevels.Add(typeof(UIItemSelectDlg), "UIbag");
			this.uiLevels.Add(typeof(UIItemQuickUseRoot), "UIquickUse");
			this.uiLevels.Add(typeof(UILevelupDlg), "UIlevelUp");
			this.uiLevels.Add(typeof(UILivenessRoot), "UIliveness");
			this.uiLevels.Add(typeof(UIFriendCenterRoot), "UIfindFriends");
			this.uiLevels.Add(typeof(UIGameHelperDlg), "UIhelp");
			this.uiLevels.Add(typeof(UIBabyInfoRoot), "UIbaby");
			this.uiLevels.Add(typeof(UIBabySkillRoot), "UIbabySkill");
			this.uiLevels.Add(typeof(UITopicLotteryRoot), "UILotteryTopic");
		}

		/// <summary>
		/// Replaces any earlier component of the same type and records the topmost ancestor of its
		/// transform as the type's root. EnsureUIsWithCallback depends on this call to find a
		/// loaded level's component.
		/// </summary>
		public void CacheComponent(Component component)
		{
			Type type = component.GetType();
			this.cachedComponents.Remove(type);
			this.cachedComponents.Add(type, component);
			Transform transform = component.transform;
			while (transform.parent != null)
			{
				transform = transform.parent;
			}
			this.cachedRoots.Remove(type);
			this.cachedRoots.Add(type, transform);
		}

		/// <summary>
		/// A component destroyed by Unity compares equal to null here, so its entry is dropped and
		/// null returned. A live component has its root activated if that root object was inactive.
		/// </summary>
		public Component GetCachedComponent(Type type)
		{
			Component component = null;
			if (this.cachedComponents.TryGetValue(type, out component))
			{
				if (component != null)
				{
					Transform transform = null;
					if (this.cachedRoots.TryGetValue(type, out transform) && !transform.gameObject.activeSelf)
					{
						transform.gameObject.SetActive(true);
					}
					return component;
				}
				this.cachedComponents.Remove(type);
				return null;
			}
			return null;
		}

		public void GetUI(Type type, Action<Component> callback)
		{
			this.GetUIAsync(type, callback, false);
		}

		private void ClearLoadingLevels()
		{
			this.loadingLevels.Clear();
		}

		/// <summary>
		/// A null callback returns right after logging. For a live cached component, an inactive
		/// root is reactivated with its children set inactive first, and the callback runs at once
		/// unless notExecuteWhenLoading is set while the loading screen is visible, in which case a
		/// coroutine waits. A missing or destroyed component starts a coroutine that loads its
		/// level.
		/// </summary>
		public void GetUIAsync(Type type, Action<Component> callback, bool notExecuteWhenLoading)
		{
			Debug.Log(string.Concat(new object[]
			{
				"AnsyncUIOperation to ",
				type.ToString(),
				", WorldType:",
				WorldBase.Current().WorldType(),
				", stacktrace\r\n",
				StackTraceUtility.ExtractStackTrace()
			}));
			if (callback == null)
			{
				return;
			}
			Component component = null;
			if (this.cachedComponents.TryGetValue(type, out component))
			{
				if (component != null)
				{
					Transform transform = null;
					if (this.cachedRoots.TryGetValue(type, out transform) && !transform.gameObject.activeSelf)
					{
						NGUITools.SetActiveChildren(transform.gameObject, false);
						transform.gameObject.SetActive(true);
					}
					if (notExecuteWhenLoading && MBLoadingUIRoot.Instance != null)
					{
						if (MBLoadingUIRoot.Instance.gameObject.activeInHierarchy)
						{
							Game.StartCoroutine(this.EnsureUIWithCallback(type, callback, notExecuteWhenLoading));
							return;
						}
					}
					callback(component);
				}
				else
				{
					this.cachedComponents.Remove(type);
					Game.StartCoroutine(this.EnsureUIWithCallback(type, callback, notExecuteWhenLoading));
				}
			}
			else
			{
				Game.StartCoroutine(this.EnsureUIWithCallback(type, callback, notExecuteWhenLoading));
			}
		}

		public IEnumerator EnsureUI(Type type)
		{
			return this.EnsureUIWithCallback(type, null, false);
		}

		public IEnumerator EnsureUIs(Type[] types)
		{
			return this.EnsureUIsWithCallback(types, null, false);
		}

		public IEnumerator EnsureUIDeferred(Type type, bool notExecuteWhenLoading)
		{
			return this.EnsureUIWithCallback(type, null, notExecuteWhenLoading);
		}

		public IEnumerator EnsureUIsDeferred(Type[] types, bool notExecuteWhenLoading)
		{
			return this.EnsureUIsWithCallback(types, null, notExecuteWhenLoading);
		}

		private IEnumerator EnsureUIWithCallback(Type type, Action<Component> callback, bool notExecuteWhenLoading)
		{
			Debug.Log(string.Concat(new object[]
			{
				"EnsureUI to ",
				type.ToString(),
				", WorldType:",
				WorldBase.Current().WorldType(),
				", stacktrace\r\n",
				StackTraceUtility.ExtractStackTrace()
			}));
			return this.EnsureUIsWithCallback(new Type[]
			{
				type
			}, callback, notExecuteWhenLoading);
		}

		/// <summary>
		/// Handles the types one by one, possibly over many frames. The world type is captured at
		/// the start, and a callback runs only if the world type is unchanged at that moment and
		/// the component still exists. Types with no level in uiLevels are skipped without a
		/// callback.
		/// </summary>
		private IEnumerator EnsureUIsWithCallback(Type[] types, Action<Component> callback, bool notExecuteWhenLoading)
		{
			Metadata.WorldType worldType = WorldBase.Current().WorldType();
			string levelName = string.Empty;
			for (int i = 0; i < types.Length; i++)
			{
				Type currentType = types[i];
				if (this.cachedComponents.ContainsKey(currentType) && this.cachedComponents[currentType] != null)
				{
					Transform componentTransform = null;
					if (this.cachedRoots.TryGetValue(currentType, out componentTransform) && !componentTransform.gameObject.activeSelf)
					{
						componentTransform.gameObject.SetActive(true);
					}
					if (callback != null)
					{
						// With notExecuteWhenLoading, the callback waits frame by frame while the
						// loading screen is active.
						while (notExecuteWhenLoading && MBLoadingUIRoot.Instance != null && MBLoadingUIRoot.Instance.gameObject.activeInHierarchy)
						{
							yield return null;
						}
						if (this.GetCachedComponent(currentType) != null && worldType == WorldBase.Current().WorldType())
						{
							callback(this.GetCachedComponent(currentType));
						}
					}
					continue;
				}
				if (!this.uiLevels.TryGetValue(currentType, out levelName))
				{
					continue;
				}
				this.cachedComponents.Remove(currentType);
				// Another call is already loading this level, so this one waits until
				// CacheComponent registers the type instead of loading it twice; nothing else ends
				// this wait.
				if (this.IsLevelLoading(levelName))
				{
					while (!this.cachedComponents.ContainsKey(currentType))
					{
						yield return null;
					}
				}
				else
				{
					// Marks the level as loading. If ClearLoadingLevels empties the map before the
					// load completes, the checks below notice the missing mark.
					this.loadingLevels.Remove(levelName);
					this.loadingLevels.Add(levelName, true);
					yield return Game.StartCoroutine(UiLoader.LoadLevelWithFlag(levelName, false));
					// The second load step runs only if the mark survived and the world type has
					// not changed.
					if (this.loadingLevels.ContainsKey(levelName) && WorldBase.Current().WorldType() == worldType)
					{
						yield return Game.StartCoroutine(UiLoader.LoadLevel(levelName));
						// The mark vanished during LoadLevel, so the just-loaded UI is discarded:
						// its topmost object is destroyed and its root entry dropped.
						if (!this.loadingLevels.ContainsKey(levelName) && this.GetCachedComponent(currentType) != null)
						{
							GameObject rootObject = this.GetCachedComponent(currentType).gameObject;
							while (rootObject.transform.parent != null)
							{
								rootObject = rootObject.transform.parent.gameObject;
							}
							UnityEngine.Object.DestroyImmediate(rootObject);
							this.cachedRoots.Remove(currentType);
						}
					}
					this.loadingLevels.Remove(levelName);
				}
				if (this.GetCachedComponent(currentType) != null && callback != null)
				{
					// Waits one frame after loading before calling back.
					yield return null;
					while (notExecuteWhenLoading && MBLoadingUIRoot.Instance != null && MBLoadingUIRoot.Instance.gameObject.activeInHierarchy)
					{
						yield return null;
					}
					if (this.GetCachedComponent(currentType) != null && worldType == WorldBase.Current().WorldType())
					{
						callback(this.GetCachedComponent(currentType));
					}
				}
			}
		}

		private bool IsLevelLoading(string levelName)
		{
			bool result = false;
			if (this.loadingLevels.TryGetValue(levelName, out result))
			{
				return result;
			}
			return false;
		}

		/// <summary>
		/// Modal dialogs and the one named dialog_tips go to the top zone; others use their zorder
		/// as the index. The UI camera is activated because a dialog is now showing.
		/// </summary>
		private void AddToZone(MBDlgBase dialog)
		{
			int num = (int)dialog.Param.zorder;
			if (dialog.IsModal() || dialog.Param.Name.Equals("dialog_tips"))
			{
				num = this.MaxZoneIndex;
			}
			this.zones[num].Push(dialog);
			this.UiCamera.gameObject.SetActiveDeeply(true);
			this.openDialogs.Add(dialog);
		}

		/// <summary>
		/// Only modal dialogs are mapped to the top zone here, so the top zone is also tried first
		/// whenever it holds dialogs, which covers dialog_tips that AddToZone placed there.
		/// </summary>
		private void RemoveFromZone(MBDlgBase dialog)
		{
			int num = (int)dialog.Param.zorder;
			if (dialog.IsModal())
			{
				num = this.MaxZoneIndex;
			}
			if (this.zones[this.MaxZoneIndex].GetCount() > 0)
			{
				this.zones[this.MaxZoneIndex].Remove(dialog);
			}
			this.zones[num].Remove(dialog);
			this.openDialogs.Remove(dialog);
		}

		public void CloseZoneDialogs(int zone)
		{
			this.CloseZoneDialogsExceptList(zone, null);
		}

		public void CloseZoneDialogsExcept(int zone, MBDlgBase except)
		{
			this.CloseZoneDialogsExceptList(zone, new MBDlgBase[]
			{
				except
			});
		}

		/// <summary>
		/// Asks each dialog in the zone, top first, to close through BackButtonHandler, skipping
		/// those in except (compared by reference) and those that do not accept back-button
		/// messages. zone must be 0 to MaxZoneIndex, since GetZoneDialogsByIndex returns null
		/// otherwise and the loop cannot run over null.
		/// </summary>
		public void CloseZoneDialogsExceptList(int zone, MBDlgBase[] except)
		{
			foreach (MBDlgBase current in this.GetZoneDialogsByIndex(zone))
			{
				if (except != null)
				{
					if (except.Length > 0)
					{
						bool flag = false;
						MBDlgBase[] array = except;
						for (int i = 0; i < array.Length; i++)
						{
							MBDlgBase mBDlgBase = array[i];
							if (mBDlgBase == current)
							{
								flag = true;
								break;
							}
						}
						if (flag)
						{
							continue;
						}
					}
				}
				if (current.RecieveBackButtonMessage)
				{
					current.BackButtonHandler();
				}
			}
		}

		private MBDlgBase GetTopDialogInZone(MBDialog.DialogZone zone)
		{
			return this.zones[(int)zone].Peek();
		}

		public IEnumerable GetZoneDialogs(MBDialog.DialogZone zone)
		{
			return this.zones[(int)zone];
		}

		/// <summary>
		/// Returns null for an index outside 0 to MaxZoneIndex, whereas GetZoneCount returns 0
		/// there.
		/// </summary>
		public IEnumerable GetZoneDialogsByIndex(int zone)
		{
			IEnumerable result;
			if (zone >= 0 && zone <= this.MaxZoneIndex)
			{
				result = this.zones[zone];
			}
			else
			{
				result = null;
			}
			return result;
		}

		public int GetZoneCount(int zone)
		{
			int result;
			if (zone >= 0 && zone < this.MaxZoneIndex + 1)
			{
				result = this.zones[zone].GetCount();
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Offers the back button to the zone's dialogs from top to bottom and stops at the first
		/// that handles it. With force, each dialog is made to accept the message for the call and
		/// its own setting is restored afterward either way.
		/// </summary>
		public bool HandleBackButton(int zone, bool force)
		{
			foreach (MBDlgBase current in DialogManager.Instance().GetZoneDialogsByIndex(zone))
			{
				bool recieveBackButtonMessage = current.RecieveBackButtonMessage;
				if (force)
				{
					current.RecieveBackButtonMessage = true;
				}
				if (current.BackButtonHandler())
				{
					current.RecieveBackButtonMessage = recieveBackButtonMessage;
					return true;
				}
				current.RecieveBackButtonMessage = recieveBackButtonMessage;
			}
			return false;
		}

		/// <summary>
		/// Splits the camera's usable depth, 0.1 inside each clip plane, into zones.Length + 1
		/// equal steps; each zone gets one step and is followed by a gap of a third of a step. With
		/// near 0.3, far 1000 and the camera at z 0: the step is 999.5 / 5 = 199.9 and the gap
		/// about 66.63, zone 0 spans 800 to 999.9 and zone 1 about 533.47 to 733.37, so later zones
		/// sit nearer the near plane.
		/// </summary>
		private void InitializeCameras()
		{
			this.UiCamera = MBUICameras.Instance.FindCamera(0);
			this.UiInputCamera = this.UiCamera.GetComponent<UICamera>();
			// Adds the UI2 layer to what the camera draws and to what it sends input to; the & 31
			// keeps the shift within an int.
			this.UiCamera.cullingMask |= 1 << (LayerMask.NameToLayer("UI2") & 31);
			UICamera uICamera = this.UiInputCamera;
			uICamera.eventReceiverMask = (int)uICamera.eventReceiverMask | 1 << (LayerMask.NameToLayer("UI2") & 31);
			float num = this.UiCamera.farClipPlane - 0.1f;
			float num2 = this.UiCamera.nearClipPlane + 0.1f;
			float num3 = (num - num2) / (this.zones.Length + 1);
			float num4 = num3 / (2 + 1);
			for (int i = 0; i < this.zones.Length; i++)
			{
				this.zones[i] = new DialogStack(num - num3 + this.UiCamera.transform.position.z, num + this.UiCamera.transform.position.z);
				num = num - num3 - num4;
			}
		}

		private void ClearZones()
		{
			DialogStack[] array = this.zones;
			for (int i = 0; i < array.Length; i++)
			{
				DialogStack stack = array[i];
				stack.Clear();
			}
		}

		public Camera UiCamera
		{
			get;
			private set;
		}

		public UICamera UiInputCamera
		{
			get;
			private set;
		}

		/// <summary>
		/// Highest zone index; matches the four entries of zones.
		/// </summary>
		public int MaxZoneIndex
		{
			get
			{
				return 3;
			}
		}

		/// <summary>
		/// Created on first call; the constructor then hooks the dialog events and builds the
		/// zones.
		/// </summary>
		public static DialogManager Instance()
		{
				if (DialogManager.instance == null)
				{
					DialogManager.instance = new DialogManager();
				}
				return DialogManager.instance;
		}

		/// <summary>
		/// Ignored unless target has an MBDialog. An empty name defaults to the object's path, and
		/// a component of dialogType is added and registered under the MBDialog's name.
		/// </summary>
		public void AddDialog(GameObject target, Type dialogType)
		{
			if (target == null || target.GetComponent<MBDialog>() == null)
			{
				return;
			}
			MBDialog dialog = target.GetComponent<MBDialog>();
			if (dialog.Name == string.Empty)
			{
				dialog.Name = target.GetPath();
			}
			MBDlgBase mBDlgBase = target.AddComponent(dialogType) as MBDlgBase;
			this.RegisterDialog(dialog, mBDlgBase, dialog.Name);
		}

		public MBDlgBase[] GetOpenDialogs()
		{
			return this.openDialogs.ToArray();
		}

		/// <summary>
		/// Release fires OnReleaseDlg, whose handler removes the dialog from this list, which is
		/// how the loop advances; null entries are removed directly. Afterwards pooled modals,
		/// visibility state, zones and both collections are cleared.
		/// </summary>
		public void ClearAllDialogs()
		{
			DialogManager.ReleaseAllRoots();
			while (this.dialogs.Count > 0)
			{
				if (this.dialogs[0] != null)
				{
					this.dialogs[0].Release();
				}
				else
				{
					this.dialogs.RemoveAt(0);
				}
			}
			this.ReleaseAllModalPanels();
			this.ResetVisibilityState();
			this.ClearZones();
			this.dialogsByName.Clear();
			this.dialogs.Clear();
		}

		/// <summary>
		/// Closes the registered roots of every level whose priority is 2, marking each such
		/// level's UI ready in UiLoader first.
		/// </summary>
		public void CloseTopLevelRoots()
		{
			List<string> list = new List<string>();
			using (Dictionary<string, int>.KeyCollection.Enumerator enumerator = DialogManager.levelPriorities.Keys.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string current = enumerator.Current;
					if (DialogManager.levelPriorities[current] == 2)
					{
						list.Add(current);
					}
				}
			}
			using (List<string>.Enumerator enumerator2 = list.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					string current2 = enumerator2.Current;
					GameObject root = UIRootObjectMananger.GetRoot(current2);
					if (root != null)
					{
						UiLoader.MarkUiReady(current2);
						if (DialogManager.rootsByName.ContainsKey(root.name))
						{
							this.CloseRoot(DialogManager.rootsByName[root.name]);
						}
					}
				}
			}
		}

		/// <summary>
		/// Replaces the whole input event mask: Enabled allows UI1 and UI2, while Disabled allows
		/// only UI2, the layer named DialogLayer.
		/// </summary>
		public void SetInputMode(InputMode mode)
		{
			switch (mode)
			{
			case InputMode.Enabled:
				this.IsInputEnabled = true;
				this.UiInputCamera.eventReceiverMask = (1 << LayerMask.NameToLayer("UI1") | 1 << LayerMask.NameToLayer("UI2"));
				break;
			case InputMode.Disabled:
				this.IsInputEnabled = false;
				this.UiInputCamera.eventReceiverMask = 1 << LayerMask.NameToLayer("UI2");
				break;
			}
		}

		/// <summary>
		/// A reused name overwrites its dictionary entry, while the list gains an entry on every
		/// call.
		/// </summary>
		private void RegisterDialog(MBDialog dialog, MBDlgBase dialogBase, string name)
		{
			this.dialogsByName[name] = dialogBase;
			this.dialogs.Add(dialogBase);
		}

		private MBDlgBase FindDialogByName(string name)
		{
			MBDlgBase result = null;
			this.dialogsByName.TryGetValue(name, out result);
			return result;
		}

		private bool IsShowing(string name)
		{
			MBDlgBase dialog = DialogManager.FindDialog(name);
			return dialog != null && dialog.IsShow();
		}

		/// <summary>
		/// Show event: places the dialog in its zone, then claims its mutex slots, and wakes ready
		/// player guides when the dialog asks for it.
		/// </summary>
		private void OnDialogShow(MBDlgBase dialog)
		{
			this.AddToZone(dialog);
			this.OccupyMutexSlots(dialog);
			if (dialog.WillActivePlayerGuide)
			{
				PlayerGuideManager.Instance().ActivateReadyGuides();
			}
		}

		/// <summary>
		/// Hide event: takes the dialog out of its zone. Mutex slots are freed separately by the
		/// hide-logic event.
		/// </summary>
		private void OnDialogHide(MBDlgBase dialog)
		{
			this.RemoveFromZone(dialog);
		}

		private void OnDialogHideLogic(MBDlgBase dialog)
		{
			this.ReleaseMutexSlots(dialog);
		}

		/// <summary>
		/// Release event: drops the dialog from the registry, which ClearAllDialogs relies on to
		/// advance its loop.
		/// </summary>
		private void OnDialogRelease(MBDlgBase dialog)
		{
			this.dialogs.Remove(dialog);
			this.dialogsByName.Remove(dialog.Name);
		}

		/// <summary>
		/// Platform-exit handler registered in ResetGame: notifies the platform API, quits the
		/// application and reports the message as handled.
		/// </summary>
		private static bool OnPlatformExit(string[] args)
		{
			ApiManager.PlatformApi.NotifyExited();
			Application.Quit();
			return true;
		}
	}
}
