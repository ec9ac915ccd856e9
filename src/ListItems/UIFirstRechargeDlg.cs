/*
 * Shows a dialog listing each recharge reward from the recharge activity config. Each row shows
 * its item name, count and an icon. OnShowDialog rebuilds one RechargeItemData row per configured
 * entry. The list view drives UIRechargeItem.OnUpdateItem, which fills the labels and asks
 * LoadIcon for a PictureItem download. A queued AsyncTask waits until that download is done and
 * then renders the icon. Hiding or releasing the dialog calls UnloadIcon on every row, and the
 * next update for that row loads its icon again.
 */
using UnityEngine;
using Metadata;
using DanceGame;
using ListItems;
using App.Layout;

namespace ListItems
{
    /// <summary>
    /// Row data for one reward: the item template to show and its count, copied from one config
    /// entry in OnShowDialog.
    /// </summary>
    internal class RechargeItemData : ListItemData {
        public int TemplateId;
        public int Count;
    }
}

class UIRechargeItem : UIListItemBase 
{
    RechargeItemData item;
    private UILabel _labelName;
    private UILabel _labelNumber;
    private UITexture _textureItem;
    private ItemDisplay Displayer;
    private AsyncTask showAfterLoad;
    /// <summary>
    /// Components are looked up lazily on the first OnUpdateItem call, because that is the first
    /// time the row is known to be in use.
    /// </summary>
    private bool isfirst = true;
    
    private void InitUIComponent()
    {
        var t = transform.Find("awardOne/Label_itemName");
        if (t != null)
            _labelName = t.GetComponent<UILabel>();
        
        t = transform.Find("awardOne/Label_itemNumber");
        if (t != null)
            _labelNumber = t.GetComponent<UILabel>();
        
        t = transform.Find("awardOne/Texture_reward");
        if (t != null)
            _textureItem = t.GetComponent<UITexture>();
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        DebugLog.LogDebugFormatted("UILineFriendItem:OnUpdateItem()");
        item = data as RechargeItemData;

        // Lookup happens before the null-data check, so it runs once even if the first update
        // passes no RechargeItemData; a child path that is not found leaves its field null.
        if (isfirst)
        {
            InitUIComponent();
            isfirst = false;
        }
        if (item == null)
            return;


        _labelNumber.text = item.Count.ToString();

        // The name label is set only when the template is an IvtrItemTemplate; otherwise it keeps
        // whatever text the row showed before.
        var template = Template.GetValue(item.TemplateId) as IvtrItemTemplate;
        if (template != null)
            _labelName.text = template.name;

        // Icon loads when none exists or the row is reused for a different TemplateId.
        if (Displayer == null || Displayer.ID != item.TemplateId)
        {
            LoadIcon();
        }
    }

    /// <summary>
    /// 更新图标
    /// </summary>
    public void UpdateIconImage()
    {
        // Until a PictureItem has finished downloading, the texture is hidden by setting alpha to
        // 0; once done, the picture is rendered onto the texture's GameObject.
        var display = Displayer as PictureItem;
        if (display == null || !display.IsDone)
        {
            _textureItem.alpha = 0;
        }
        else
        {
            display.Render(_textureItem.gameObject);
        }
    }

    public void LoadIcon()
    {
        if (item != null)
        {
            if (Displayer != null)
            {
                // A reused row keeps its existing download when the TemplateId is unchanged; a
                // different id destroys the old picture before a new one is created.
                if (Displayer.ID != item.TemplateId)
                {
                    Displayer.DestroyObject();
                    Displayer = null;
                }
            }

            if (Displayer == null)
                Displayer = new PictureItem(item.TemplateId);

            // A download is started only when the picture is not already done, so a reused
            // finished picture renders without downloading again.
            if (!Displayer.IsDone)
                Displayer.StartDownload();
        }
        else
        {
            if (Displayer != null)
                Displayer.DestroyObject();

            Displayer = null;
        }

        // Any render queued by an earlier call is cancelled first, so at most one pending render
        // exists per row and a stale template cannot draw over the new one.
        AsyncTask.Cancel(showAfterLoad);
        showAfterLoad = null;
        showAfterLoad = AsyncTask.Enqueue(showAfterLoad, this,
            context =>
            {
                var result = true;
                // The wait condition passes once there is no Displayer or its download is done;
                // with no Displayer the render step simply hides the texture.
                if ((context as UIRechargeItem).Displayer != null && !((context as UIRechargeItem).Displayer.IsDone))
                    result = false;

                return result;
            },
            context =>
            {
                (context as UIRechargeItem).UpdateIconImage();
                return true;
            });
    }

    public void UnloadIcon()
    {
        // After this, Displayer is null, so the next OnUpdateItem for the row sees no displayer
        // and calls LoadIcon again.
        if (Displayer != null)
        {
            Displayer.DestroyObject();
            Displayer = null;
        }

        AsyncTask.Cancel(showAfterLoad);
        showAfterLoad = null;
    }
} 

public class UIFirstRechargeDlg : MBDlgBase 
{
    private UIListView _listviewItem;
    private UIImageButton _buttonRecharge;
    private UIImageButton _buttonCancel;

    protected override void OnPostInit()
    {
        _listviewItem = GetDlgItem<UIListView>("list_meterials");
        _listviewItem.DefaultItemType = "item_meterial";
        // Each row of the list uses the item_meterial prefab driven by UIRechargeItem.
        _listviewItem.SetPrefabType<UIRechargeItem>("item_meterial");

        _buttonCancel = GetDlgItem<UIImageButton>("Button_cancel");
        _buttonRecharge = GetDlgItem<UIImageButton>("Button_recharge");
        GetEventHandler("Button_cancel").onClick += onButtonCancel;
        GetEventHandler("Button_recharge").onClick += onButtonRecharge;
    }

    void onButtonCancel(GameObject go)
    {
        Show(false);
    }

    void onButtonRecharge(GameObject go)
    {
        RechargeController ctrl = UIControllerManager.GetUIController<RechargeController>("UIRechargeController");
        ctrl.Name();
    }

    protected override void OnShowDialog()
    {
        // Rows are cleared first so that reopening the dialog does not append a second copy of the
        // rewards.
        _listviewItem.RemoveAll();
        RechargeActivityConfig conf = Config.Item<RechargeActivityConfig>();
        for (int i = 0; i < conf.items.Length; ++i )
        {
            RechargeItemData item = new RechargeItemData() { TemplateId = conf.items[i].id, Count = conf.items[i].count };
            _listviewItem.AddItem(item);
        }
    }

    protected override void OnHideDialog()
    {
        // Every row's icon is unloaded and its pending render cancelled while the dialog is
        // hidden.
        for (int k = 0; k < _listviewItem.Length; ++k)
        {
            UIRechargeItem item = _listviewItem[k].GetItemUI() as UIRechargeItem;
            item.UnloadIcon();
        }
    }

    protected override void OnRelease()
    {
        for (int k = 0; k < _listviewItem.Length; ++k)
        {
            UIRechargeItem item = _listviewItem[k].GetItemUI() as UIRechargeItem;
            item.UnloadIcon();
        }
    }
}
