/*
 * Draws one award row. It shows the required activity count, the item name in its template colour,
 * the item picture once downloaded, and a frame sprite chosen by that colour. One of three state
 * markers is shown: claimed, claimable, or not yet reached. Claim state is looked up by the row's
 * position in the list, so rows must be in the same order as the config's awards, which is how
 * UILivenessRoot adds them.
 */
using Activities;
using App.Layout;
using DanceGame;
using ListItems;
using UnityEngine;

public class UILivenessAwardItem : UIListItemBase
{
    private UILabel Label_liveness;
    private UILabel Label_nameTag;
    private UITexture Texture;
    private UISprite Sprite_itemColor;
    private GameObject obj_hasgot;
    private GameObject obj_cangot;
    private GameObject obj_notgot;

    void Awake()
    {
        Label_liveness = base.transform.GetChildComponent<UILabel>("Label_liveness");
        Label_nameTag = base.transform.GetChildComponent<UILabel>("Label_nameTag");
        Texture = base.transform.GetChildComponent<UITexture>("Texture");
        Sprite_itemColor = transform.Find("Sprite_itemColor").gameObject.GetComponent<UISprite>();

        obj_hasgot = transform.Find("Label_expiredRight").gameObject;
        obj_cangot = transform.Find("Label_expiredRight1").gameObject;
        obj_notgot = transform.Find("Label_expiredRight2").gameObject;
    }

    protected override void OnUpdateItem(ListItemData d)
    {
        AwardItemData data = d as AwardItemData;
        if (data != null)
        {
            Label_liveness.text = data.Award.needactionnum.ToString();
            Metadata.IvtrItemTemplate template = Metadata.Template.GetValue(data.Award.itemid) as Metadata.IvtrItemTemplate;
            Label_nameTag.color = ColorHelper.ToColor(template.name_color);
            Label_nameTag.text = template.name;

            // Until the download is finished, the texture is made fully transparent instead of
            // showing a stale image.
            if (data.Display != null && data.Display.IsDone)
            {
                data.Display.Render(Texture.gameObject);
            }
            else
            {
                Texture.alpha = 0;
            }
            // Every template name colour needs an entry in Shop.mapFromColor2Sprite, since the
            // indexer throws on a missing key.
            Sprite_itemColor.spriteName = Shop.mapFromColor2Sprite[ColorHelper.ToColor(template.name_color)];

            bool hasAward = OnlineSchedule.IsAwardClaimed(Proxy.GetItemIndex());
            bool reach = OnlineSchedule.GetActionCount() >= data.Award.needactionnum;

            // Exactly one marker is active. Example: 40 actions, 50 needed, not claimed shows
            // obj_notgot; 50 actions and unclaimed shows obj_cangot.
            NGUITools.SetActive(obj_hasgot, hasAward);
            NGUITools.SetActive(obj_cangot, !hasAward && reach);
            NGUITools.SetActive(obj_notgot, !hasAward && !reach);
        }
    }
}
