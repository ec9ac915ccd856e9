/*
 * Fills one reusable leaderboard row view from a RankItemData and wires its input. Awake finds the
 * child widgets and attaches the handlers once per view, so it must run before OnUpdateItem uses
 * those fields. OnUpdateItem stores the row in the item field and picks one of three layouts from
 * Category: FactionLevel shows the club badge and faction name, Other uses a fixed layout without
 * the change arrow, and every other table shows the player's photo. The checkbox and menu-button
 * handlers read item when they fire, so they act on whichever row the view was last bound to.
 */
using UnityEngine;
using DanceGame;
using ListItems;
using Gameplay;
using Activities;
using ActivityControllers;
using App.Layout;

namespace ListItems
{
    /// <summary>
    /// One leaderboard row. Rank 1 to 4 show a medal sprite; the sign of Change picks the arrow.
    /// </summary>
    internal class RankItemData : DanceGame.ListItemData
    {
        /// <summary>
        /// Chooses the layout branch in OnUpdateItem; the value Other also selects title slot 8.
        /// </summary>
        public RankManager.RankTable Category;
        /// <summary>
        /// Compared with the local player's id in the checkbox handler, passed to the player menu,
        /// and used as the key for faction lookups.
        /// </summary>
        public long PlayerId;
        public int Rank;
        public int Change;
        public int VipLevel;
        public string PlayerName;
        public int Value;
        /// <summary>
        /// Shown as plain text in Label_number.
        /// </summary>
        public long Number;
        public Metadata.Gender Gender;
        /// <summary>
        /// Written by the checkbox handler and read back in OnUpdateItem, so the selection survives
        /// when the view is rebound to another row.
        /// </summary>
        public bool IsSelected;
        /// <summary>
        /// When null, OnUpdateItem falls back to the cached boy or girl photo.
        /// </summary>
        public Texture2D HeadTexture;
        public bool IsPending;
        public int Extra;

        public RankItemData()
        {

        }
    }

    internal class RankItemClickHandler : DanceGame.ItemMediator
    {
        /// <summary>
        /// OnClick casts the proxy's handler with as and invokes this without a null check, so the
        /// handler must be a RankItemClickHandler with this callback set.
        /// </summary>
        public System.Action<DanceGame.ListItemProxy> OnItemClick;
    }
}

class UIRankItem : UIListItemBase
{
    UICheckbox Checkbox;
    UIImageButton Button_playerMenu;
    UILabel Label_name;
    UILabel Label_number;
    UILabel Label_upAndDown;
    UILabel Label_rankTitle;
    /// <summary>
    /// The row this view currently shows; it is null before the first update or when the bound data
    /// is not a RankItemData.
    /// </summary>
    RankItemData item;
    UISprite Sprite_vip;
    UILabel Label_ranking;
    UISprite Sprite_upAndDown;
    UISprite Sprite_1st;
    UITexture Texture_headImage;
    UILabel Label_association;

    private void Awake()
    {
        _InitUIComponent();
        _RegisterEvent();
    }

    private void OnClick(GameObject go)
    {
        (Proxy.GetHandler() as RankItemClickHandler).OnItemClick(Proxy);
    }

    private void _InitUIComponent()
    {
        Checkbox = transform.GetChildByName("Checkbox").GetComponent<UICheckbox>();
        Button_playerMenu = transform.GetChildByName("Button_playerMenu").GetComponent<UIImageButton>();
        Label_name = transform.GetChildByName("Label_name").GetComponent<UILabel>();
        Label_number = transform.GetChildByName("Label_number").GetComponent<UILabel>();
        Label_upAndDown = transform.GetChildByName("Label_upAndDown").GetComponent<UILabel>();
        Sprite_vip = transform.GetChildByName("Sprite_vip").GetComponent<UISprite>();
        Label_ranking = transform.GetChildByName("Label_ranking").GetComponent<UILabel>();
        Label_rankTitle = transform.GetChildByName("Label_rankTitle").GetComponent<UILabel>();
        Sprite_upAndDown = transform.GetChildByName("Sprite_upAndDown").GetComponent<UISprite>();
        Sprite_1st = transform.GetChildByName("Sprite_1st").GetComponent<UISprite>();
        Texture_headImage = transform.GetChildByName("Texture_headImage").GetComponent<UITexture>();
        Label_association = transform.GetChildByName("Label_association").GetComponent<UILabel>();
    }

    private void _RegisterEvent()
    {
        // A checkbox click is forwarded through OnClick to the list's handler with this view's
        // proxy.
        UIEventListener.Get(Checkbox.gameObject).onClick = OnClick;
        // The local player's own row counts as selected, but the menu button for it is never
        // shown.
        UIEventListener.Get(Checkbox.gameObject).onChecked = (go, ischecked) =>
            {
                // With no row bound, the handler skips the selection update but still toggles the
                // widgets below.
                if (item != null)
                {
                    item.IsSelected = ischecked;
                    if (item.PlayerId == LocalPlayer.GetInstance().GetId())
                    { 
                        ischecked = false; 
                    }
                }

                // Celebrity and arena rows keep their fixed layout set in OnUpdateItem and skip
                // the toggle.
                if (item == null || (item.Category != RankManager.RankTable.FactionLevel && item.Category != RankManager.RankTable.Other))
                {
                    // For example, checking another player's row on a normal table shows the menu
                    // button and hides the number and title; unchecking reverses this.
                    NGUITools.SetActive(Button_playerMenu.gameObject, ischecked);
                    NGUITools.SetActive(Label_number.gameObject, !ischecked);
                    NGUITools.SetActive(Label_rankTitle.gameObject, !ischecked);
                }
            };
        UIEventListener.Get(Button_playerMenu.gameObject).onClick += (g) =>
        {
            if (item == null)
            {
                return;
            }
            // The controller is looked up by name on each click rather than cached.
            PlayerMenuController ctr = UIControllerManager.GetUIController<PlayerMenuController>("UIPlayerMenuController");

            ctr.ShowPlayerMenu(item.PlayerId, item.Gender, item.PlayerName);
        };
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        base.OnUpdateItem(data);

        // Because of the as cast, data of another type leaves item null, and the whole update is
        // skipped.
        item = data as RankItemData;
        if (item != null)
        {
            // The arrow and its label are turned on first, so only the Other branch ends up hiding
            // them.
            NGUITools.SetActive(Label_upAndDown.gameObject, true);
            NGUITools.SetActive(Sprite_upAndDown.gameObject, true);
            if (item.Category == RankManager.RankTable.FactionLevel)
            {
                string clubname = PlayerIdMapper.Instance().GetBadgeIcon(item.PlayerId);
                // When the badge name is null no loader starts, and the head texture keeps
                // whatever it showed before.
                if (clubname != null)
                {
                    // The club name is handed to TextureLoader as the head image source.
                    new TextureLoader(clubname).ApplyWhenReady(
                        Texture_headImage,
                        () => { return true; });
                }
                NGUITools.SetActive(Button_playerMenu.gameObject, false);
                NGUITools.SetActive(Label_number.gameObject, true);
                NGUITools.SetActive(Label_rankTitle.gameObject, true);
                NGUITools.SetActive(Label_association.gameObject, true);
                Label_association.text = PlayerIdMapper.Instance().GetFactionName(item.PlayerId);
                // -1 means the club is not known yet, so the faction info is requested.
                if (PlayerIdMapper.Instance().HasFactionInfo(item.PlayerId) == false)
                {
                    // The request uses argument 1; until the reply arrives, the label keeps what
                    // GetFactionName returned.
                    RequestSender.SendFactionInfo(item.PlayerId, 1);
                }
            }
            else if (item.Category == RankManager.RankTable.Other)
            {
                NGUITools.SetActive(Button_playerMenu.gameObject, false);
                NGUITools.SetActive(Label_number.gameObject, true);
                NGUITools.SetActive(Label_rankTitle.gameObject, true);
                NGUITools.SetActive(Label_association.gameObject, false);
                NGUITools.SetActive(Label_upAndDown.gameObject, false);
                NGUITools.SetActive(Sprite_upAndDown.gameObject, false);                    
                // Alpha is reset to 1 in both photo branches; the faction branch leaves it
                // unchanged.
                Texture_headImage.alpha = 1;
                if (item.HeadTexture == null)
                {
                    // Male gets the boy photo, and any other gender value gets the girl photo.
                    Texture_headImage.mainTexture = item.Gender == Metadata.Gender.Male ? PhotoCache.Instance.boyPhotoTexture : PhotoCache.Instance.girlTexture;
                }
                else
                {
                    Texture_headImage.mainTexture = item.HeadTexture;
                }
                // Marks the widget as changed so it redraws with the texture that was just set.
                Texture_headImage.MarkAsChanged();
            }
            else
            {
                NGUITools.SetActive(Label_association.gameObject, false);
                Texture_headImage.alpha = 1;
                if (item.HeadTexture == null)
                {
                    Texture_headImage.mainTexture = item.Gender == Metadata.Gender.Male ? PhotoCache.Instance.boyPhotoTexture : PhotoCache.Instance.girlTexture;
                }
                else
                {
                    Texture_headImage.mainTexture = item.HeadTexture;
                }
                Texture_headImage.MarkAsChanged();
            }

            if (item.Category == RankManager.RankTable.Other)
            {
                // Star arena rows use title slot 8; all other tables use the current table's index from
                // the root.
                Label_rankTitle.text = RankManager.GetRankMetadata().text_RankTitle[8];
            }
            else
            {
                // The index comes from the root's current table, not from item.Category.
                Label_rankTitle.text = RankManager.GetRankMetadata().text_RankTitle[(int)UIRankRoot.Instance.Table];
            }
            // The two numbers are RGB values: the first for female names, the second for all
            // others.
            Label_name.color = ColorHelper.FromRGB(item.Gender == Metadata.Gender.Female ? 16734431 : 6730493);
            Label_name.text = item.PlayerName;
            Label_number.text = item.Number.ToString();
            // Only the size of the change is printed; the arrow sprite below shows its direction.
            Label_upAndDown.text = System.Math.Abs(item.Change).ToString();
            // For example, VipLevel 5 gives the sprite name common_vip_sprite_a5; the icon shows
            // only while the VIP system is open.
            Sprite_vip.spriteName = "common_vip_sprite_a" + item.VipLevel;
            NGUITools.SetActive(Sprite_vip.gameObject, LocalPlayer.IsVipSystemOpen());
            // The checkbox is reset from the data, because list items are reused for other rows.
            if (!item.IsSelected)
            {
                // Reset is used for unselected rows so a checked state left by a previous row is
                // cleared.
                Checkbox.Reset();
            }
            else
            {
                Checkbox.isChecked = true;
            }
            // For example, Change -3 shows "3" beside sprite a67, and Change 0 shows "0" beside
            // a68.
            if (item.Change > 0)
            {
                Sprite_upAndDown.spriteName = "common_sprite_a66";
            }
            else if (item.Change < 0)
            {
                Sprite_upAndDown.spriteName = "common_sprite_a67";
            }
            else
            {
                Sprite_upAndDown.spriteName = "common_sprite_a68";
            }
            // Ranks 4 and below include 0 and negatives, so those also show the medal sprite, with
            // no name set for it.
            NGUITools.SetActive(Sprite_1st.gameObject, item.Rank <= 4);
            // For example, Rank 5 hides the medal and shows the label "5"; Rank 3 shows medal
            // sprite a53 and hides the label.
            NGUITools.SetActive(Label_ranking.gameObject, item.Rank > 4);
            Label_ranking.text = item.Rank.ToString();
            switch (item.Rank)
            {
                case 1:
                    Sprite_1st.spriteName = "common_sprite_a51";
                    break;
                case 2:
                    Sprite_1st.spriteName = "common_sprite_a52";
                    break;
                case 3:
                    Sprite_1st.spriteName = "common_sprite_a53";
                    break;
                case 4:
                    Sprite_1st.spriteName = "common_sprite_a54";
                    break;
            }
        }
    }
}
