/*
 * List row for one star arena song: it caches its child controls once, fills song text, lock mark,
 * difficulty stars and medal sprite from a StarArenaController.StarEntry, and swaps its cover
 * loader. Two buttons forward to the UIStarArenaRoot that owns the list, opening its award or
 * condition view.
 */
using System;

using UnityEngine;

using DanceGame;
using ListItems;
using App.Layout;

public class UIStarBigItem : UIListItemBase
{
    GameObject lockMark;
    UISprite[] spriteStars;
    UISprite spriteMedal;
    UILabel labelBPM;
    UILabel labelCompletion;
    UILabel labelSongName;
    UILabel labelSinger;
    UILabel labelMode;
    UITexture cover;

    TextureLoader currentTexture;

    void FindCtrl()
    {
        // lockMark stands for every cached control and both click hooks, so they are all set up on
        // the first update only; the handlers are assigned, not added, so a repeat would not stack
        // them.
        if (lockMark == null)
        {
            lockMark = transform.Find("ctrlgroup_locked").gameObject;

            spriteStars = new UISprite[6];
            // Children Sprite_star1 to Sprite_star6 fill slots 0 to 5.
            for (int i = 1; i <= 6; ++i)
                spriteStars[i - 1] = transform.Find("ctrlgroup_songInfo/Sprite_star" + i).GetComponent<UISprite>();

            labelBPM = transform.Find("ctrlgroup_songInfo/Label_bPM").GetComponent<UILabel>();
            labelSongName = transform.Find("ctrlgroup_songInfo/Label_songName").GetComponent<UILabel>();
            labelCompletion = ExtendedGameObject.GetComponentNull<UILabel>(transform, "Label_completion");
            labelSinger = transform.Find("ctrlgroup_songInfo/Label_songSinger").GetComponent<UILabel>();
            labelMode = transform.Find("ctrlgroup_songInfo/Label_mode").GetComponent<UILabel>();
            cover = transform.Find("ctrlgroup_songInfo/Texture_musicCover").GetComponent<UITexture>();
            spriteMedal = new UISprite();
            spriteMedal = transform.Find("Sprite_starname").GetComponent<UISprite>();

            UIEventListener.Get(transform.Find("Button_checkAward").gameObject).onClick = OnClickCheckAward;
            UIEventListener.Get(transform.Find("Button_levelRequirement").gameObject).onClick = OnClickCheckCondition;
        }
    }

    private void OnClickCheckAward(GameObject go)
    {
        // Nothing happens when the list's controller is not a UIStarArenaRoot.
        UIStarArenaRoot mDlg = Parent.Controller as UIStarArenaRoot;
        if (mDlg != null)
        {
            mDlg.ShowAwardDlg();
        }
    }

    private void OnClickCheckCondition(GameObject go)
    {
        UIStarArenaRoot mDlg = Parent.Controller as UIStarArenaRoot;
        if (mDlg != null)
        {
            mDlg.ShowStarCondition();
        }
    }

    protected override void OnUpdateItem(ListItemData d)
    {
        FindCtrl();

        StarArenaController.StarEntry data = d as StarArenaController.StarEntry;
        // Rows with other data or a negative proxy index keep their previous contents.
        if (data != null && Proxy.GetItemIndex() >= 0)
        {
            if (data.IsActive)
            {
                lockMark.SetActive(false);
            }
            else
            {
                lockMark.SetActive(true);
            }

            labelSongName.text = data.MusicName;
            labelSinger.text = data.Artist;
            labelBPM.text = data.Bpm;
            labelMode.text = data.ModeName;
            // E.g. a hint "Done %percent%" with Value 80 reads "Done 80".
            labelCompletion.text = data.Hint.Replace("%percent%", data.Value.ToString());
            spriteMedal.spriteName = data.Summary;
            // The first Difficulty stars get one sprite and the rest the other; Difficulty 4
            // splits slots 0 to 3 and 4 to 5, and any value of 6 or more gives all six the first
            // sprite.
            for (int i = 0; i < spriteStars.Length; ++i)
            {
                if (i < data.Difficulty)
                {
                    spriteStars[i].spriteName = "common_sprite_a100";
                }
                else
                {
                    spriteStars[i].spriteName = "common_sprite_a99";
                }
            }

            // The previous loader is released before the new one replaces it; the predicate turns
            // false once a later update swaps currentTexture.
            if (null != currentTexture)
            {
                currentTexture.Release();
            }
            var tex = new TextureLoader(data.IconName);
            currentTexture = tex;
            tex.ApplyWhenReady(cover, () =>
            {
                return currentTexture == tex;
            });
        }
    }
}
