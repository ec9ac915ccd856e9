/*
 * Evaluates guide status conditions built as trees of AND/OR nodes over seven leaf kinds, and
 * indexes guides by the leaf kinds they depend on. The constructor builds two maps over the same
 * leaf types: one maps a type to its checker, the other to a GuideStatusKind.
 * GuideEntry.HasStatusSatisfied calls EvaluateStatus through the static singleton. RegisterGuide
 * files a guide under every leaf kind in its template's tree, so FinishGuidesOfKind can pass every
 * guide filed under one kind to PlayerGuideManager.UpdateSystemGuide.
 */
using System;
using System.Collections.Generic;
using Metadata;

namespace Gameplay
{
	public class PlayerGuideManager2
	{
		/// <summary>
		/// Buckets used to index registered guides; InitStatusKinds maps each leaf status type to
		/// one kind.
		/// </summary>
		public enum GuideStatusKind
		{
			InterfaceActive,
			World,
			ItemInBag,
			ShoppingCart,
			Task,
			Vip,
			Career
		}

		/// <summary>
		/// Passes when the status lists no world types, or when the current world matches at least
		/// one listed entry.
		/// </summary>
		public class WorldTypeCondition : IStatusCondition
		{
			public WorldTypeCondition()
			{
			}

			public bool IsSatisfied(GameStatusBase statusBase)
			{
				GameStatusBase.WorldType worldType = statusBase as GameStatusBase.WorldType;
				if (worldType.types == null || worldType.types.Length == 0)
				{
					return true;
				}
				for (int i = 0; i < worldType.types.Length; i++)
				{
					if (this.MatchesWorld(worldType.types[i]))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// RoleCreateWorld and WaitHall both test the RoleCreateRoom world and are told apart
			/// by whether the local player has an id above zero; DanceRoom checks the PlayRoom
			/// world, and unlisted values return false.
			/// </summary>
			private bool MatchesWorld(GameStatusBase.WorldTypeDefine worldType)
			{
				switch (worldType)
				{
				case GameStatusBase.WorldTypeDefine.DanceRoom:
					return WorldBase.Current().WorldType() == Metadata.WorldType.PlayRoom;
				case GameStatusBase.WorldTypeDefine.LoginWorld:
					return WorldBase.Current().WorldType() == Metadata.WorldType.LoginWorld;
				case GameStatusBase.WorldTypeDefine.RoleCreateWorld:
					return WorldBase.Current().WorldType() == Metadata.WorldType.RoleCreateRoom && !(LocalPlayer.GetInstance().GetId() > 0L);
				case GameStatusBase.WorldTypeDefine.WaitHall:
					return WorldBase.Current().WorldType() == Metadata.WorldType.RoleCreateRoom && LocalPlayer.GetInstance().GetId() > 0L;
				case GameStatusBase.WorldTypeDefine.WaitingRoom:
					return WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom;
				default:
					return false;
				}
			}
		}

		/// <summary>
		/// For each item id on the list for the local player's current gender, checks that the
		/// count available in the bag lies within the bounds at the same index.
		/// </summary>
		public class ItemInBagCondition : IStatusCondition
		{
			public ItemInBagCondition()
			{
			}

			public bool IsSatisfied(GameStatusBase statusBase)
			{
				GameStatusBase.ItemInBag itemInBag = statusBase as GameStatusBase.ItemInBag;
				int[] array = LocalPlayer.GetInstance().CurrentGender() == Gender.Female ? itemInBag.girl_ids : itemInBag.boy_ids;
				int[] array2 = LocalPlayer.GetInstance().CurrentGender() == Gender.Female ? itemInBag.girl_ids_max_count : itemInBag.boy_ids_max_count;
				int[] array3 = LocalPlayer.GetInstance().CurrentGender() == Gender.Female ? itemInBag.girl_ids_min_count : itemInBag.boy_ids_min_count;
				// No ids for this gender means no requirement.
				if (array == null || array.Length == 0)
				{
					return true;
				}
				for (int i = 0; i < array.Length; i++)
				{
					int num = global::ActivityControllers.GameSingleton.GetZeroTypeBagItems().CountAvailableById(array[i]);
					// A bound applies only when its array is present and long enough; e.g. with
					// max {2} and min {1}, a count of 3 or 0 fails and 1 or 2 passes, while a
					// second id with no bounds at index 1 goes unchecked.
					if ((array2 != null && array2.Length > i && num > array2[i]) || (array3 != null && array3.Length > i && num < array3[i]))
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Passes when every item id listed for the local player's gender is in the shop cart for
		/// the gender the shop UI controller reports; an empty list passes.
		/// </summary>
		public class ShoppingCartCondition : IStatusCondition
		{
			public ShoppingCartCondition()
			{
			}

			public bool IsSatisfied(GameStatusBase statusBase)
			{
				GameStatusBase.ItemInShoppingCart itemInShoppingCart = statusBase as GameStatusBase.ItemInShoppingCart;
				int[] array = LocalPlayer.GetInstance().CurrentGender() == Gender.Female ? itemInShoppingCart.girl_ids : itemInShoppingCart.boy_ids;
				global::ListItems.ShopController shopController = UIControllerManager.GetUIController<global::ListItems.ShopController>("UIShopController");
				ShopCart shopCart = ShopCart.Instance(shopController.GetGender());
				if (array == null || array.Length == 0)
				{
					return true;
				}
				for (int i = 0; i < array.Length; i++)
				{
					if (!shopCart.Contains(array[i]))
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Every name in interfaceToActive must resolve through GameObject.Find to an object that
		/// is active in the hierarchy; a missing object fails.
		/// </summary>
		public class InterfaceActiveCondition : IStatusCondition
		{
			public InterfaceActiveCondition()
			{
			}

			public bool IsSatisfied(GameStatusBase stst)
			{
				GameStatusBase.InterfaceActiveState interfaceActiveState = stst as GameStatusBase.InterfaceActiveState;
				if (interfaceActiveState.interfaceToActive != null)
				{
					for (int i = 0; i < interfaceActiveState.interfaceToActive.Length; i++)
					{
						UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find(interfaceActiveState.interfaceToActive[i]);
						if (gameObject == null || !gameObject.activeInHierarchy)
						{
							return false;
						}
					}
				}
				// For the deactivate list a missing object counts as inactive, so only a found and
				// active object fails the check.
				if (interfaceActiveState.interfaceToDeactive != null)
				{
					for (int i = 0; i < interfaceActiveState.interfaceToDeactive.Length; i++)
					{
						UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find(interfaceActiveState.interfaceToDeactive[i]);
						if (gameObject != null && gameObject.activeInHierarchy)
						{
							return false;
						}
					}
				}
				return true;
			}
		}

		/// <summary>
		/// A bound of -1 disables that side; e.g. min 2 and max 5 pass VIP levels 2 through 5, and
		/// max -1 with min 3 passes any level from 3 up.
		/// </summary>
		public class VipStatusCondition : IStatusCondition
		{
			public VipStatusCondition()
			{
			}

			public bool IsSatisfied(GameStatusBase statusBase)
			{
				GameStatusBase.VIPStatus vipStatus = statusBase as GameStatusBase.VIPStatus;
				if (vipStatus.vipLevelMax == -1 || vipStatus.vipLevelMax >= LocalPlayer.GetInstance().VipLevel())
				{
					if (vipStatus.vipLevelMin == -1 || vipStatus.vipLevelMin <= LocalPlayer.GetInstance().VipLevel())
					{
						return true;
					}
				}
				return false;
			}
		}

		public class CareerStatusCondition : IStatusCondition
		{
			public CareerStatusCondition()
			{
			}

			public bool IsSatisfied(GameStatusBase statusBase)
			{
				GameStatusBase.CareerStatus careerStatus = statusBase as GameStatusBase.CareerStatus;
				// A subchapter of zero or below places no requirement.
				if (careerStatus.subchapter > 0)
				{
					// isopen must equal the unlocked state, so isopen=false requires the stage not
					// to be unlocked.
					if (careerStatus.isopen != global::Activities.StageManager.GetInstance().IsStageUnlocked(careerStatus.subchapter))
					{
						return false;
					}
					// Grade bounds apply only above zero while score bounds apply from zero, so
					// maxscore 0 rejects any best score above 0. E.g. mingrade 2 with maxgrade 0
					// fails a stage graded 1 and passes grades of 2 or more.
					if (careerStatus.isopen)
					{
						if (((careerStatus.maxgrade > 0 && careerStatus.maxgrade < global::Activities.StageManager.GetInstance().GetStageGrade(careerStatus.subchapter)) || (careerStatus.mingrade > 0 && careerStatus.mingrade > global::Activities.StageManager.GetInstance().GetStageGrade(careerStatus.subchapter))) || ((careerStatus.maxscore >= 0 && careerStatus.maxscore < global::Activities.StageManager.GetInstance().GetBestScore(careerStatus.subchapter)) || (careerStatus.minscore >= 0 && careerStatus.minscore > global::Activities.StageManager.GetInstance().GetBestScore(careerStatus.subchapter))))
						{
							return false;
						}
					}
				}
				return true;
			}
		}

		public class TaskStatusCondition : IStatusCondition
		{
			public TaskStatusCondition()
			{
			}

			public bool IsSatisfied(GameStatusBase statusBase)
			{
				GameStatusBase.TaskStatus taskStatus = statusBase as GameStatusBase.TaskStatus;
				// Compares each task's computed state with the expected state at the same index;
				// tasks past the end of the status array are not checked.
				for (int i = 0; i < taskStatus.tasks.Length; i++)
				{
					if (taskStatus.status.Length > i && taskStatus.status[i] != this.GetTaskState(taskStatus.tasks[i]))
					{
						return false;
					}
				}
				return true;
			}

			/// <summary>
			/// Completed tasks report awarded first; otherwise the active-task entry decides, and a
			/// task found in neither place, or in an unhandled state, reports notShow.
			/// </summary>
			private GameStatusBase.TaskStatus.TaskState GetTaskState(int taskID)
			{
				GameStatusBase.TaskStatus.TaskState result = GameStatusBase.TaskStatus.TaskState.notShow;
				if (TaskManager.GetInstance().GetCompletedTasks() != null && TaskManager.GetInstance().GetCompletedTasks().ContainsKey(taskID))
				{
					return GameStatusBase.TaskStatus.TaskState.awarded;
				}
				TaskEntry taskEntry = null;
				if (TaskManager.GetInstance().GetActiveTasks().TryGetValue(taskID, out taskEntry))
				{
					switch (taskEntry.GetStatus())
					{
					// A visible task is raised to canAccept when the task manager says it can be
					// accepted now.
					case TaskState2.Visible:
						result = GameStatusBase.TaskStatus.TaskState.canShow;
						if (TaskManager.GetInstance().CanAcceptTask(taskEntry.GetTaskId()))
						{
							result = GameStatusBase.TaskStatus.TaskState.canAccept;
						}
						break;
					case TaskState2.Acceptable:
						result = GameStatusBase.TaskStatus.TaskState.canAccept;
						break;
					case TaskState2.Accepted:
						result = GameStatusBase.TaskStatus.TaskState.accepted;
						break;
					case TaskState2.Completed:
						result = GameStatusBase.TaskStatus.TaskState.completed;
						break;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Guides filed per kind; each list holds at most one entry per GuideId.
		/// </summary>
		private Dictionary<GuideStatusKind, List<GuideEntry>> guidesByKind;

		/// <summary>
		/// Leaf status type to kind, used only for indexing in RegisterGuide.
		/// </summary>
		private Dictionary<Type, GuideStatusKind> statusKinds;

		/// <summary>
		/// Leaf status type to checker, used by EvaluateStatus; the exact runtime type is the key,
		/// so a subclass of a listed type finds no entry.
		/// </summary>
		private Dictionary<Type, IStatusCondition> conditions;

		public PlayerGuideManager2()
		{
			this.conditions = new Dictionary<Type, IStatusCondition>();
			this.guidesByKind = new Dictionary<GuideStatusKind, List<GuideEntry>>();
			this.statusKinds = new Dictionary<Type, GuideStatusKind>();
			this.InitConditions();
			this.InitStatusKinds();
		}

		/// <summary>
		/// Shared singleton, created when the type is initialized and returned by GetInstance.
		/// </summary>
		private static PlayerGuideManager2 instance = new PlayerGuideManager2();

		private void InitStatusKinds()
		{
			this.statusKinds.Add(typeof(GameStatusBase.InterfaceActiveState), GuideStatusKind.InterfaceActive);
			this.statusKinds.Add(typeof(GameStatusBase.ItemInBag), GuideStatusKind.ItemInBag);
			this.statusKinds.Add(typeof(GameStatusBase.ItemInShoppingCart), GuideStatusKind.ShoppingCart);
			this.statusKinds.Add(typeof(GameStatusBase.TaskStatus), GuideStatusKind.Task);
			this.statusKinds.Add(typeof(GameStatusBase.VIPStatus), GuideStatusKind.Vip);
			this.statusKinds.Add(typeof(GameStatusBase.WorldType), GuideStatusKind.World);
			this.statusKinds.Add(typeof(GameStatusBase.CareerStatus), GuideStatusKind.Career);
		}

		/// <summary>
		/// Looks up the guide's template again by GuideId; guides without a status condition are
		/// not indexed.
		/// </summary>
		public void RegisterGuide(GuideEntry guide)
		{
			SystemPlayerGuideTemplate systemPlayerGuideTemplate = Template.GetValue(guide.GuideId) as SystemPlayerGuideTemplate;
			if (systemPlayerGuideTemplate.statusNeeded == null)
			{
				return;
			}
			this.RegisterGuide(guide, systemPlayerGuideTemplate.statusNeeded);
		}

		private void RegisterGuide(GuideEntry guide, GameStatusBase gs)
		{
			GuideStatusKind kind = GuideStatusKind.InterfaceActive;
			// A leaf of a known type is filed under its kind, skipping a guide whose GuideId is
			// already in that list.
			if (this.statusKinds.TryGetValue(gs.GetType(), out kind))
			{
				List<GuideEntry> list = null;
				if (!this.guidesByKind.TryGetValue(kind, out list))
				{
					list = new List<GuideEntry>();
					this.guidesByKind.Add(kind, list);
				}
				bool flag = true;
				foreach (GuideEntry current in list)
				{
					if (current.GuideId == guide.GuideId)
					{
						flag = false;
						break;
					}
				}
				if (flag)
				{
					list.Add(guide);
				}
			}
			else
			{
				// Otherwise AND and OR nodes are walked recursively, so a guide lands under every
				// leaf kind in its tree; the not flag plays no part here, and other types are
				// dropped.
				GameStatusBase[] array = null;
				GameStatusBase.AndStatus andStatus = gs as GameStatusBase.AndStatus;
				if (andStatus != null)
				{
					array = andStatus.statuses;
				}
				else
				{
					GameStatusBase.OrStatus orStatus = gs as GameStatusBase.OrStatus;
					if (orStatus != null)
					{
						array = orStatus.statuses;
					}
				}
				if (array != null)
				{
					GameStatusBase[] array2 = array;
					for (int i = 0; i < array2.Length; i++)
					{
						GameStatusBase gs2 = array2[i];
						this.RegisterGuide(guide, gs2);
					}
				}
			}
		}

		/// <summary>
		/// Removes the guide by GuideId from every kind list, stepping the index back after each
		/// removal so the next entry is not skipped.
		/// </summary>
		public void UnregisterGuide(GuideEntry guide)
		{
			SystemPlayerGuideTemplate systemPlayerGuideTemplate = Template.GetValue(guide.GuideId) as SystemPlayerGuideTemplate;
			// Guides without a status condition were never indexed, so there is nothing to remove.
			if (systemPlayerGuideTemplate.statusNeeded == null)
			{
				return;
			}
			foreach (KeyValuePair<GuideStatusKind, List<GuideEntry>> current in this.guidesByKind)
			{
				for (int i = 0; i < current.Value.Count; i++)
				{
					if (current.Value[i].GuideId == guide.GuideId)
					{
						current.Value.RemoveAt(i);
						i--;
					}
				}
			}
		}

		/// <summary>
		/// Passes every guide filed under the kind to PlayerGuideManager.UpdateSystemGuide; a kind
		/// with no list does nothing.
		/// </summary>
		public void FinishGuidesOfKind(GuideStatusKind type)
		{
			List<GuideEntry> list = null;
			if (this.guidesByKind.TryGetValue(type, out list))
			{
				foreach (GuideEntry current in list)
				{
					PlayerGuideManager.Instance().UpdateSystemGuide(current);
				}
			}
		}

		private void InitConditions()
		{
			this.conditions.Add(typeof(GameStatusBase.ItemInBag), new ItemInBagCondition());
			this.conditions.Add(typeof(GameStatusBase.ItemInShoppingCart), new ShoppingCartCondition());
			this.conditions.Add(typeof(GameStatusBase.WorldType), new WorldTypeCondition());
			this.conditions.Add(typeof(GameStatusBase.InterfaceActiveState), new InterfaceActiveCondition());
			this.conditions.Add(typeof(GameStatusBase.TaskStatus), new TaskStatusCondition());
			this.conditions.Add(typeof(GameStatusBase.VIPStatus), new VipStatusCondition());
			this.conditions.Add(typeof(GameStatusBase.CareerStatus), new CareerStatusCondition());
		}

		/// <summary>
		/// Evaluates a status tree recursively and applies the node's not flag last, on AND, OR and
		/// leaf nodes alike.
		/// </summary>
		public bool EvaluateStatus(GameStatusBase statusBase)
		{
			bool flag = true;
			GameStatusBase.AndStatus andStatus = statusBase as GameStatusBase.AndStatus;
			GameStatusBase.OrStatus orStatus = statusBase as GameStatusBase.OrStatus;
			if (andStatus != null)
			{
				// An AND or OR with a null or empty list keeps the initial true. In the loops &&
				// and || short-circuit, so once the result is settled the remaining children are
				// not evaluated; e.g. an AND of [false, x] never evaluates x.
				if (andStatus.statuses != null && andStatus.statuses.Length > 0)
				{
					flag = true;
					GameStatusBase[] array = andStatus.statuses;
					for (int i = 0; i < array.Length; i++)
					{
						GameStatusBase statusBase2 = array[i];
						flag = (flag && this.EvaluateStatus(statusBase2));
					}
				}
			}
			else if (orStatus != null)
			{
				if (orStatus.statuses != null && orStatus.statuses.Length > 0)
				{
					flag = false;
					GameStatusBase[] array2 = orStatus.statuses;
					for (int j = 0; j < array2.Length; j++)
					{
						GameStatusBase statusBase3 = array2[j];
						flag = (flag || this.EvaluateStatus(statusBase3));
					}
				}
			}
			else
			{
				IStatusCondition condition = null;
				if (this.conditions.TryGetValue(statusBase.GetType(), out condition))
				{
					flag = condition.IsSatisfied(statusBase);
				}
				else
				{
					// A leaf type with no registered checker counts as unmet before any negation.
					flag = false;
				}
			}
			if (statusBase.not)
			{
				flag = !flag;
			}
			return flag;
		}

		public static PlayerGuideManager2 GetInstance()
		{
			return instance;
		}
	}
}
