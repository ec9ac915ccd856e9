/*
 * Hosts the normal score list dialog and exposes Show to toggle it. It registers itself as the
 * NormalScoreListController's ScoreListView from post-init, and clears that link on release or
 * destroy. UpdateBuffUI is a separate static helper that fills the bonus and buff labels under any
 * given transform.
 */
using System.Collections.Generic;
using ListItems;
using LANRAREL.Rpcdata;
using Metadata;
using UnityEngine;

public class UIScoreListRoot : MBRootBase
{
    private NormalScoreListController _controller;

    private UIScoreListNormal _dlgNormal;

    private void OnDestroy()
    {
        _controller.ScoreListView = null;
    }

    protected override void OnPreInit()
    {
        _controller = UIControllerManager.GetUIController<NormalScoreListController>("UINormalScoreListController");

        _dlgNormal = CreateDialog<UIScoreListNormal>(UIScoreListNormal.DialogName).GetComponent<UIScoreListNormal>();
    }

    protected override void OnPostInit()
    {
        _controller.ScoreListView = this;
    }

    protected override void OnRelease()
    {
        _controller.ScoreListView = null;
    }

    public void Show(bool isShow)
    {
        _dlgNormal.Show(isShow);
    }

    /// <summary>
    /// Collects the buff types of all active buffs, then shows the bonus multipliers as
    /// percentages; for example, a coin bonus of 0.5 gives "150%". The double coin and double exp
    /// labels show when that buff type is active, and the no-card labels show when it is not. Any
    /// of those four labels that is absent is skipped.
    /// </summary>
    public static void UpdateBuffUI(Transform root)
    {
        var game = Game.Instance;
        var buffTypes = new Dictionary<int, bool>();
        foreach (var item in game.GetAllBuff())
        {
            var buff = Template.GetValue(item.itemid) as BuffTemplate;
            buffTypes[buff.buff_type] = true;
        }
        var gameCoinBase = game.GetGameCoinBonus();
        var gameCoinLabel = root.GetComponentNull<UILabel>("Label_coinVipPrivilege");
        gameCoinLabel.text = ((gameCoinBase + 1f) * 100).ToString("f0") + "%";

        var expBase = game.GetExpBonus();
        var expLabel = root.GetComponentNull<UILabel>("Label_expVipPrivilege");
        expLabel.text = ((expBase + 1f) * 100).ToString("f0") + "%";

        var temp = root.Find("Label_doubleCoin");
        if (temp != null)
            NGUITools.SetActive(temp.gameObject, buffTypes.ContainsKey(Buff.BUFFTYPE_DOUBLE_COIN));
        temp = root.Find("Label_doubleExp");
        if (temp != null)
            NGUITools.SetActive(temp.gameObject, buffTypes.ContainsKey(Buff.BUFFTYPE_DOUBLE_EXP));
        temp = root.Find("Label_noCoinCard");
        if (temp != null)
            NGUITools.SetActive(temp.gameObject, !buffTypes.ContainsKey(Buff.BUFFTYPE_DOUBLE_COIN));
        temp = root.Find("Label_noExpCard");
        if (temp != null)
            NGUITools.SetActive(temp.gameObject, !buffTypes.ContainsKey(Buff.BUFFTYPE_DOUBLE_EXP));
    }
}
