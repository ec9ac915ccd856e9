/*
 * Leaderboard row for the star arena: it fills name, rank, score, gender sprite, a marker for the
 * local player and an optional avatar from a StarArenaController.RankEntry, and opens the player
 * menu for the row's role when its button is clicked.
 */
using UnityEngine;

using DanceGame;
using ListItems;
using Gameplay;

public class UIStarRankItem : UIListItemBase
{
    private UILabel _labelName;
    private UILabel _labelRank;
    private UILabel _labelScore;
    private UISprite _spriteSex;
    private UISprite _squaroNornk;
    private UITexture _texture;
    private GameObject _current;

    void FindCtrl()
    {
        // _labelName stands for all cached controls and the click hook, set up on the first update
        // only.
        if (_labelName == null)
        {
            _labelName		 = transform.Find("Label_name").GetComponent<UILabel>();
            _labelRank		 = transform.Find("Label_rank").GetComponent<UILabel>();
            _labelScore		 = transform.Find("Label_score").GetComponent<UILabel>();
            _spriteSex		 = transform.Find("Sprite_sex").GetComponent<UISprite>();
            _current		 = transform.Find("Sprite (common_sprite_a157)").gameObject;


            _squaroNornk		 = transform.Find("Sprite_rank").GetComponent<UISprite>();
            _texture         = ExtendedGameObject.GetComponentNull<UITexture>(this.transform, "Texture_headImage");
            UIEventListener.Get(transform.Find("Button").gameObject).onClick = OnClickPlayer;
        }
    }

    void OnClickPlayer(GameObject go)
    {
        // Reads the row's data at click time, so the menu follows whatever entry the row shows
        // now.
        StarArenaController.RankEntry user = (Proxy.GetItemData() as StarArenaController.RankEntry);
        if (user != null)
        {
            StarArenaController mController = UIControllerManager.GetUIController<StarArenaController>(@"UIStarArenaController");
            mController.OpenPlayerMenu(
                user.RoleId,
                user.Gender,
                user.RoleName
                );
        }
    }

    protected override void OnUpdateItem(ListItemData d)
    {
        FindCtrl();

        StarArenaController.RankEntry data = d as StarArenaController.RankEntry;
        if (data != null)
        {
            _labelName.text					= data.RoleName;

            // Ranks of 4 or less, zero and negatives included, use a sprite named from the rank,
            // e.g. rank 2 gives "common_sprite_a52", and hide the number label.
            if (data.Rank <= 4)
            {
                _squaroNornk.spriteName		= "common_sprite_a5" + data.Rank;
                _squaroNornk.gameObject.SetActive(true);
                _labelRank.gameObject.SetActive(false);
            }
            else
            {
                _squaroNornk.gameObject.SetActive(false);
                _labelRank.text				= data.Rank.ToString();
                _labelRank.gameObject.SetActive(true);
            }

            _labelScore.text				= data.Score.ToString();
            // Any gender other than Female gets the second sprite.
            _spriteSex.spriteName			= data.Gender == Metadata.Gender.Female ? "common_waitHall_sprite_a81" : "common_waitHall_sprite_a82";
            // The marker shows only on the row whose role is the local player.
            if (data.RoleId == LocalPlayer.GetInstance().GetId())
                _current.SetActive(true);
            else
                _current.SetActive(false);
            // A missing avatar only makes the texture transparent; its previous mainTexture stays
            // assigned.
            if (data.Avatar == null)
            {
                _texture.alpha = 0f;
            }
            else
            {
                _texture.material = null;//可以防止 texture 污染UI(只显示texture)
                _texture.shader = Shader.Find("Unlit/Transparent Colored");
                _texture.mainTexture = data.Avatar;
                _texture.alpha = 1f;
            }
        }
    }

}
