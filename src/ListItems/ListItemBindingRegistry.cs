/*
 * Maps a string key and a UIListView to a shared binding entry that holds an item match predicate,
 * a child locator, a selection handler, change callbacks and named item actions. Callers first
 * register a binding with RegisterBinding. Later lookups search the list view's items through the
 * predicate: to select one (TryInvokeHandler), to return one (TryFindItem), to locate a child
 * object (FindItemChild), or to run matching item actions (ApplyItemActions). Both maps point at
 * the same entry objects, and entries whose ListView has become null are pruned when a lookup goes
 * through TryGetBinding. The static Instance() hands out one shared registry.
 */
using System.Collections.Generic;
using UnityEngine;


namespace ListItems
{
	public class ListItemBindingRegistry
    {
        /// <summary>
        /// One item action attached to a binding. It runs for an item when the binding's
        /// MatchPredicate accepts that item for any of Indexes under SearchMode.
        /// </summary>
        private class ListenerEntry
        {
            public int[] Indexes;
            public ItemActionHandler ItemAction;
            public Metadata.PlayerGuideStep.ListItemGlitter.SeachType SearchMode;
        }
        /// <summary>
        /// Everything registered for one list view. The same object sits in both lookup maps, so a
        /// listener or ChangedCallback added through one map is seen through the other.
        /// </summary>
        private class BindingEntry
        {
            public UIListView ListView;
            public ItemChildLocator ChildLocator;
            public ItemMatchPredicate MatchPredicate;
            public string Key;
            public ItemSelectedHandler SelectHandler;
            public BindingChangedHandler ChangedCallback;
            /// <summary>
            /// Keyed by the listener name passed to AddItemAction. A fresh BindingEntry starts
            /// empty, so registering the same name again drops its listeners.
            /// </summary>
            public Dictionary<string, ListenerEntry> Listeners = new Dictionary<string, ListenerEntry>();
        }

        /// <summary>
        /// Decides whether an item's data matches the search mode and index i. Every item lookup in
        /// this class goes through it, and a binding without one never matches.
        /// </summary>
        public delegate bool ItemMatchPredicate(global::DanceGame.ListItemData formula, Metadata.PlayerGuideStep.ListItemGlitter.SeachType listType, int i);
        /// <summary>
        /// Returns a child object of an item UI for a name. FindItemChild falls back to
        /// Transform.Find when this returns null.
        /// </summary>
        public delegate GameObject ItemChildLocator(UIListItemBase guiItemBase, string uiName);
        /// <summary>
        /// When set, TryInvokeHandler calls this instead of the default OnItemSelected.
        /// </summary>
        public delegate void ItemSelectedHandler(global::DanceGame.ListItemProxy queueItem);
        /// <summary>
        /// Receives the matched proxy and its UI; ApplyItemActions always passes -1 as i.
        /// </summary>
        public delegate void ItemActionHandler(global::DanceGame.ListItemProxy itemData,UIListItemBase item, int i);
        public delegate void BindingChangedHandler();

        /// <summary>
        /// Holds the same BindingEntry objects as bindingsByListView. Each map is pruned on its own
        /// by its TryGetBinding overload.
        /// </summary>
        private Dictionary<string, BindingEntry> bindingsByName = new Dictionary<string, BindingEntry>();
        private Dictionary<UIListView, BindingEntry> bindingsByListView = new Dictionary<UIListView, BindingEntry>();
        public BindingChangedHandler ValueChanged;

        /// <summary>
        /// Created when the type is first used; Instance() returns it.
        /// </summary>
        private static ListItemBindingRegistry instance = new ListItemBindingRegistry();
        /// <summary>
        /// Scans the list view named uiName in order and acts on the first item whose data the
        /// predicate accepts for (type, i): SelectHandler if set, else OnItemSelected. Returns
        /// false when the name is not registered, the binding has no predicate, or no item matches.
        /// It reads bindingsByName directly instead of through TryGetBinding, so no pruning happens
        /// here.
        /// </summary>
        public bool TryInvokeHandler(string uiName, int i, Metadata.PlayerGuideStep.ListItemGlitter.SeachType type)
        {
            BindingEntry callData;
            if (bindingsByName.TryGetValue(uiName, out callData))
            {
                for (var index = 0; index < callData.ListView.Length; ++index)
                {
                    if (callData.MatchPredicate != null &&
                        callData.MatchPredicate(callData.ListView[index].GetItemData(), type, i))
                    {
                        if (callData.SelectHandler != null)
                        {
                            callData.SelectHandler(callData.ListView[index]);
                        }
                        else
                        {
                            this.OnItemSelected(callData.ListView[index]);
                        }
                        // Stops at the first match, so later matching items are never selected.
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Does the same first-match scan as TryInvokeHandler, but through TryGetBinding. A match
        /// returns true even when the item has no UI, and data then stays null, so callers must
        /// check data and not only the result. Example: item 2 matches but its GetItemUI() is null,
        /// giving true with data null.
        /// </summary>
        public bool TryFindItem(int i, string uiName, out global::DanceGame.ListItemProxy data, Metadata.PlayerGuideStep.ListItemGlitter.SeachType type)
        {
            BindingEntry callData = null;
            data = null;
            if (this.TryGetBinding(uiName, out callData))
            {
                for (var index = 0; index < callData.ListView.Length; ++index)
                {

                    // Like TryInvokeHandler, this checks MatchPredicate for null first.
                    if (callData.MatchPredicate != null &&
                        callData.MatchPredicate(callData.ListView[index].GetItemData(), type, i))
                    {
                        // Only an item with a UI is handed back through data.
                        if (callData.ListView[index].GetItemUI() != null)
                        {
                            data = callData.ListView[index];
                            return true;
                        }
                        return true;
                    }
                }
            }
            return false;
        }
   
        /// <summary>
        /// Resolves a child object of the item's UI in this order. It returns null if the item has
        /// no UI. It returns the item's own object when the name is null or empty. Otherwise it
        /// asks the binding's ChildLocator, and if there is no binding, no locator or a null
        /// result, it uses Transform.Find on the item, which also accepts a slash-separated path.
        /// </summary>
        public GameObject FindItemChild(global::DanceGame.ListItemProxy data,string uiEnableNetName)
        {
            UIListItemBase listItem = data.GetItemUI();
            if (listItem == null)
            {
                return null;
            }
            BindingEntry callData = null;
            GameObject gameObject = null;
            if (string.IsNullOrEmpty(uiEnableNetName))
            {
                gameObject = listItem.gameObject;
            }
            else if(this.TryGetBinding(data.GetListView(), out callData))
            {
                if (callData.ChildLocator != null)
                {
                    gameObject = callData.ChildLocator(listItem, uiEnableNetName);
                }
            }

            // A null object at this point only happens for a non-empty name, so Find is never
            // asked for an empty path.
            if (gameObject == null)
            {
                var trans = listItem.transform.Find(uiEnableNetName);
                if (trans != null)
                {
                    gameObject = trans.gameObject;
                }
            }
            return gameObject;
        }
        /// <summary>
        /// Does nothing when uiName is not bound. The handler is combined into the binding's
        /// ChangedCallback, which a later RegisterBinding under the same name discards.
        /// </summary>
        public void AddChangedListener(string uiName, BindingChangedHandler ComPleteCall)
        {
            BindingEntry eEP;
            if (this.TryGetBinding(uiName, out eEP))
            {
                eEP.ChangedCallback += ComPleteCall;
            }
        }
        /// <summary>
        /// Removing a handler that was never added leaves the delegate unchanged.
        /// </summary>
        public void RemoveChangedListener(string uiName, BindingChangedHandler ComPleteCall)
        {
            BindingEntry eEP;
            if(this.TryGetBinding(uiName, out eEP))
            {
                eEP.ChangedCallback -= ComPleteCall;
            }
        }
        /// <summary>
        /// Only notifies the guide manager with the binding's key; the binding itself stays
        /// registered.
        /// </summary>
        public void ReleaseListView(UIListView lv)
        {
            BindingEntry callData;
            if (this.TryGetBinding(lv, out callData))
            {
                global::Gameplay.PlayerGuideManager.Instance().NotifyGuides(callData.Key);
            }
        }
        /// <summary>
        /// str picks the binding and uiName names the listener within it; mId and type become the
        /// listener's Indexes and SearchMode. Nothing happens if str is not bound.
        /// </summary>
        public void AddItemAction(string uiName, ItemActionHandler call, int[] mId, string str, Metadata.PlayerGuideStep.ListItemGlitter.SeachType type)
        {
            BindingEntry callData;
            if (TryGetBinding(str, out callData))
            {
                // Remove comes before Add, so a repeated listener name replaces the old entry
                // instead of throwing from Dictionary.Add.
                callData.Listeners.Remove(uiName);
                callData.Listeners.Add(uiName,new ListenerEntry(){Indexes = mId, ItemAction = call,SearchMode = type});
            }
        }

        /// <summary>
        /// Removes the listener name from every binding; Dictionary.Remove simply returns false for
        /// bindings that lack it.
        /// </summary>
        public void RemoveItemAction(string uiName)
        {
            foreach (var item in bindingsByName)
            {
                item.Value.Listeners.Remove(uiName);
            }
        }
        /// <summary>
        /// For each listener on the item's binding, runs its action once if the predicate accepts
        /// the item for any of the listener's indexes. Example: with Indexes {3, 5}, the predicate
        /// is false for 3 and true for 5, so the action runs once with -1. Listeners with null
        /// Indexes never run, and neither does any listener when the binding has no predicate.
        /// </summary>
        public void ApplyItemActions(global::DanceGame.ListItemProxy data, UIListItemBase ui)
        {
            if (data == null)
            {
                return;
            }
            BindingEntry callData;
            if (this.TryGetBinding(data.GetListView(), out callData))
            {
                // Actions run inside this enumeration. An action that adds or removes a listener
                // on the same binding makes the Dictionary enumeration throw.
                foreach (var item in callData.Listeners)
                {
                    // k is not changed below, so every action receives -1.
                    int k = -1;
                    bool isFind = false;
                    if(item.Value.Indexes != null && callData.MatchPredicate != null)
                    {
                        for(int i = 0; i < item.Value.Indexes.Length; i++)
                        {
                            if(callData.MatchPredicate(data.GetItemData(), item.Value.SearchMode, item.Value.Indexes[i]))
                            {
                                isFind = true;
                                // One match is enough; the remaining indexes are not tested.
                                break;
                            }
                        }
                    }
                    if (isFind)
                    {
                        item.Value.ItemAction(data, ui, k);
                    }
                }
            }
        }
        /// <summary>
        /// Default selection when no SelectHandler is set: marks the item as the current selection
        /// of its own list view.
        /// </summary>
        protected virtual void OnItemSelected(global::DanceGame.ListItemProxy item)
        {
            item.GetListView().CurrentSelectedItem = item;
        }
        /// <summary>
        /// Returns true only for an entry with a non-null ListView. An entry that fails this check
        /// is removed from bindingsByName only, and callData still refers to it on the false
        /// return. A null uiName makes ContainsKey throw.
        /// </summary>
        private bool TryGetBinding(string uiName, out BindingEntry callData)
        {
            callData = null;
            if (bindingsByName.ContainsKey(uiName))
            {
                callData = bindingsByName[uiName];
                if (callData != null && callData.ListView != null)
                {
                    return true;
                }
                bindingsByName.Remove(uiName);
            }
            return false;
        }
        /// <summary>
        /// Applies the same rule to the list-view map; pruning here leaves bindingsByName
        /// untouched.
        /// </summary>
        private bool TryGetBinding(UIListView lv, out BindingEntry callData)
        {
            callData = null;
            if (bindingsByListView.ContainsKey(lv))
            {
                callData = bindingsByListView[lv];
                if (callData != null && callData.ListView != null)
                {
                    return true;
                }
                bindingsByListView.Remove(lv);
            }
            return false;
        }
        /// <summary>
        /// Replaces any registration under uiName and any under lv with one new entry holding the
        /// given callbacks and no listeners or ChangedCallback. If lv was registered earlier under
        /// another name, that name keeps its old entry. If uiName had another list view, that list
        /// view's map entry keeps pointing at the old entry.
        /// </summary>
        public void RegisterBinding(string uiName,UIListView lv,ItemMatchPredicate dataCheck,ItemChildLocator itemCheck,ItemSelectedHandler SeletedCall)
        {
            bindingsByName.Remove(uiName);
            bindingsByName.Add(uiName, new BindingEntry() { Key = uiName, MatchPredicate = dataCheck, ListView = lv,SelectHandler = SeletedCall,ChildLocator = itemCheck });
            bindingsByListView.Remove(lv);
            // Reads the entry back from the name map so both maps share the same object.
            bindingsByListView.Add(lv, bindingsByName[uiName]);
        }
        public static ListItemBindingRegistry Instance()
        {
            return instance;
        }
    }
}
