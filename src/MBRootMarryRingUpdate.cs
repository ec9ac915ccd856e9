/*
 * Drives the ring upgrade panel. FillInRingContainer rebuilds a shared static RingContainer from
 * the local player's rank and the marriage config, and ReFreshRingListUI copies it into a dynamic
 * list whose first row becomes selected. Buttons send an upgrade command, activate the highlighted
 * ring, send activation id 0, hide the parent dialog or open a fast-buy for the configured
 * loveCream amount. Update swaps the wear and remove buttons each frame, depending on whether the
 * highlighted ring's id equals the player's TitleRank. Awake and Start both run the lookup and the
 * event wiring.
 */
using UnityEngine;
using DanceGame;
using ListItems;
using Gameplay;
using App.Layout;
using System.Collections.Generic;

public class MBRootMarryRingUpdate : MonoBehaviour
{
    private UIListView PackageRingList;

    /// <summary>
    /// Static, so its entries are shared by every instance; FillInRingContainer must run before
    /// ReFreshRingListUI has anything to show.
    /// </summary>
    public static List<RingItem> RingContainer = new List<RingItem>();

    void _FindGameObjects()
    {
        GameObject childObject = transform.Find("subdialog_ring/listDynamic_createRng").gameObject;
        PackageRingList = childObject.GetComponent<UIDynamicListView>();
        PackageRingList.DefaultItemType = "item_sceneRing";
        PackageRingList.SetPrefabType<UIRingFastBuyListItem>("item_sceneRing");
        // Filled straight after lookup, so rings already in RingContainer appear on the first run.
        ReFreshRingListUI();
    }

    void _RegisterEvent()
    {
        GameObject button_goEngage = transform.Find("subdialog_button/button_upgrade").gameObject;
        // Handlers are assigned with = rather than +=, so the repeated wiring from Awake, Start
        // and ReFreshRingListUI replaces handlers instead of stacking them.
        UIEventListener.Get(button_goEngage).onClick = delegate(GameObject g)
        {
            LANRAREL.RingUpgrade req = new LANRAREL.RingUpgrade();
            ProtocolSender.SendCommand(req);
        };

        GameObject button_close = transform.Find("subdialog_button/button_return").gameObject;
        UIEventListener.Get(button_close).onClick = delegate(GameObject go)
        {
            transform.parent.GetComponent<MBDlgBase>().Show(false);
        };

        GameObject button_remove = transform.Find("subdialog_button/button_remove").gameObject;
        UIEventListener.Get(button_remove).onClick = delegate(GameObject g)
        {
            // Remove sends activation with id 0, while wear sends the highlighted ring's id.
            RequestSender.SendRingActivate(0);
        };

        GameObject button_wear = transform.Find("subdialog_button/button_wear").gameObject;
        UIEventListener.Get(button_wear).onClick = delegate(GameObject g)
        {
            // Takes the first highlighted row's RingItem id, narrowed to short for the request.
            int tmpID = (PackageRingList.HighlightItems[0].GetItemData() as RingItem).Id;
            RequestSender.SendRingActivate((short)tmpID);
        };
        GameObject button_jingHua = transform.parent.Find("subdialog_background/button_jingHua").gameObject;
        UIEventListener.Get(button_jingHua).onClick = _OnFastBuyJingHua;
    }

    private void _OnFastBuyJingHua(GameObject go)
    {
        int needCash = Metadata.Config.Item<Metadata.MarryConfig>().loveCream;
        FastBuyController.OpenFastBuy(needCash);
    }

    void OnSelectRingOK(GameObject go)
    {
    }

    void OnSelectRingCancel(GameObject go)
    {
    }

    void Awake()
    {
        _FindGameObjects();
        _RegisterEvent();

    }

    void Update()
    {
        if (LocalPlayer.GetInstance() == null)
        {
            return;
        }

        // Returns early until the list has rows and a highlighted row, so the index 0 read below
        // has an entry.
        if (PackageRingList == null || (PackageRingList).Count() == 0 || PackageRingList.HighlightItems == null || PackageRingList.HighlightItems.Count() == 0)
        {
            return;
        }

        // A highlighted ring whose id equals TitleRank shows remove and hides wear; any other id
        // does the opposite. With TitleRank 2, highlighting ring id 2 shows remove.
        if (((Player)LocalPlayer.GetInstance()).TitleRank() == (PackageRingList.HighlightItems[0].GetItemData() as RingItem).Id)
        {
            NGUITools.SetActive(transform.Find("subdialog_button/button_remove").gameObject, true);
            NGUITools.SetActive(transform.Find("subdialog_button/button_wear").gameObject, false);
        }
        else
        {
            NGUITools.SetActive(transform.Find("subdialog_button/button_remove").gameObject, false);
            NGUITools.SetActive(transform.Find("subdialog_button/button_wear").gameObject, true);
        }

    }


    void Start()
    {
        // Lookup and wiring run again after Awake; because of = assignment the buttons still hold
        // one handler each.
        _FindGameObjects();
        _RegisterEvent();
    }

    void OnDestroy()
    {
    }

    public void ReFreshRingListUI()
    {
        // An empty container leaves the list's existing rows untouched.
        if (RingContainer == null || RingContainer.Count == 0)
        {
            return;
        }

        // Looks the list up lazily when this runs before _FindGameObjects.
        if (null == PackageRingList)
        {
            GameObject childObject = transform.Find("subdialog_ring/listDynamic_createRng").gameObject;
            PackageRingList = childObject.GetComponent<UIDynamicListView>();
            PackageRingList.DefaultItemType = "item_sceneRing";
            PackageRingList.SetPrefabType<UIRingFastBuyListItem>("item_sceneRing");
            _RegisterEvent();
        }
        PackageRingList.RemoveAll();
        for (int i = 0; i != RingContainer.Count; ++i)
        {
            PackageRingList.AddItem(RingContainer[i]);
        }
        if (PackageRingList.Length > 0)
        {
            // The first row becomes the current selection after every rebuild.
            PackageRingList.CurrentSelectedItem = PackageRingList[0];
        }

    }

    public static void FillInRingContainer()
    {
        // Old icons are released before the entries are dropped.
        for (int i = 0; i != RingContainer.Count; ++i)
        {
            RingContainer[i].ReleaseIcon();
        }
        RingContainer.Clear();
        int ringCount = ((Player)LocalPlayer.GetInstance()).CurrentRank();
        for (int i = 0; i != ringCount; ++i)
        {
            RingItem data = new RingItem();
            // Ids run from 1 to CurrentRank while the config array is read from 0, so rank 3
            // builds ids 1, 2 and 3 from ringpics_level[0] to [2].
            data.Id = i + 1;
            int curId = Metadata.Config.Item<Metadata.MarryConfig>().ringpics_level[i];
            Metadata.IvtrItemTemplate tmpItem = Metadata.Template.GetValue(curId) as Metadata.IvtrItemTemplate;
            data.Name = tmpItem.name;
            // The icon is loaded from the template's boy_icon_name.
            data.Icon = new TextureLoader(tmpItem.boy_icon_name);
            RingContainer.Add(data);
        }
    }
}
