/*
 * Shows one player's row in the star arena score list. StarArenaScoreData carries the judged
 * counts, score, bonuses and flags, and UIStarArenaScoreItem copies them into the row's labels and
 * sprites whenever the list updates the item. Widget lookups happen once, on the first update that
 * carries data. The follow button passes the row's RoleId to FriendActionHelper.Follow.
 */
using System;
using UnityEngine;

using LANRAREL.Rpcdata;
using ListItems;
using DanceGame;
using Metadata;

namespace ListItems
{
    /// <summary>
    /// Together, HasAcBonus and MissCount decide which AC marker the row shows; RoleId is what the
    /// follow button uses.
    /// </summary>
    class StarArenaScoreData : DanceGame.ListItemData
    {
        public int PerfectCount;
        public int CoolCount;
        public int GoodCount;
        public int MissCount;
        public int Score;
        public float Accuracy;
        public byte JudgeResult;
        public long RoleId;
        public int Combo;
        public bool IsMine;
        public String PlayerName;

        public int FinalScore;
        public int BuffBonus;
        public int AcBonus;
        public bool HasAcBonus;
    }
}

class UIStarArenaScoreItem : UIListItemBase
{
    /// <summary>
    /// 准确率文本控件
    /// </summary>
    private UILabel _labelAccuracy;

    /// <summary>
    /// 连击组合文本控件
    /// </summary>
    UILabel _labelCombo;

    /// <summary>
    /// cool数量文本控件
    /// </summary>
    UILabel _labelCool;

    /// <summary>
    /// good数量文本控件
    /// </summary>
    UILabel _labelGood;

    /// <summary>
    /// miss数量文本控件
    /// </summary>
    UILabel _labelMiss;

    /// <summary>
    /// perfect数量文本控件
    /// </summary>
    UILabel _labelPerfect;

    /// <summary>
    /// 用户名称文本控件
    /// </summary>
    UILabel _labelName;

    /// <summary>
    /// 得分文本控件
    /// </summary>
    UILabel _labelScore;

    /// <summary>
    /// 得分评价控件
    /// </summary>
    UISprite _spriteResult;

    /// <summary>
    /// 排名等级
    /// </summary>
    UISprite _squaroNornk;

    /// <summary>
    /// 自己的成绩标记
    /// </summary>
    UISprite _spriteMyMark;

    UILabel _labelBuffBonus;

    UILabel _labelACBonus;

    UILabel _labelFinalScore;

    GameObject _goButtonFollow;

    GameObject _goAC;

    GameObject _goACP;

    /// <summary>
    /// Guarded by _labelAccuracy, so all lookups and the click binding run once per item; every
    /// child path must exist under the row.
    /// </summary>
    private void FindCtrl()
    {
        if (_labelAccuracy == null)
        {
            _labelAccuracy = transform.Find("Label_accuracy").GetComponent<UILabel>();
            _labelCombo = transform.Find("Label_combo").GetComponent<UILabel>();
            _labelCool = transform.Find("Label_cool").GetComponent<UILabel>();
            _labelGood = transform.Find("Label_good").GetComponent<UILabel>();
            _labelMiss = transform.Find("Label_miss").GetComponent<UILabel>();
            _labelPerfect = transform.Find("Label_perfect").GetComponent<UILabel>();
            _labelName = transform.Find("Label_playerName").GetComponent<UILabel>();
            _labelScore = transform.Find("Label_score").GetComponent<UILabel>();
            _spriteResult = transform.Find("Sprite_judge").GetComponent<UISprite>();
            _squaroNornk = transform.Find("Spritec_rank").GetComponent<UISprite>();
            _spriteMyMark = transform.Find("Sprite_myScoreMark").GetComponent<UISprite>();
            _goAC = transform.Find("ACNum/Label_AC").gameObject;
            _goACP = transform.Find("ACNum/Label_ACCombo").gameObject;
            _labelACBonus = transform.Find("ACNum/Label_ACNum").GetComponent<UILabel>();
            _labelBuffBonus = transform.Find("BuffNum/Label_BuffNum").GetComponent<UILabel>();
            _labelFinalScore = transform.Find("PointNum/Label_PointNum").GetComponent<UILabel>();
            _goButtonFollow = transform.Find("Button_follow").gameObject;
            UIEventListener.Get(_goButtonFollow).onClick = OnFollow;
        }
    }

    /// <summary>
    /// Reads the row's data at click time, so a reused row follows whoever it currently shows;
    /// without StarArenaScoreData nothing happens.
    /// </summary>
    void OnFollow(GameObject go)
    {
        var masterItem = Proxy.GetItemData() as StarArenaScoreData;
        if (masterItem != null)
        {
            FriendActionHelper.Follow(masterItem.RoleId);
        }
    }

    /// <summary>
    /// 更新列表 
    /// </summary>
    protected override void OnUpdateItem(ListItemData d)
    {
        // Data of any other type leaves the row untouched, and FindCtrl runs only when matching
        // data is present.
        var data = d as StarArenaScoreData;
        if (data != null)
        {
            FindCtrl();

                // Exactly 1 shows as "100%", and anything else as a percentage with two decimals;
                // for example, 0.9512 gives "95.12%".
                _labelAccuracy.text = data.Accuracy == 1f ? "100%" : (data.Accuracy * 100f).ToString("F2") + "%";
                _labelCombo.text = data.Combo.ToString();
                _labelCool.text = data.CoolCount.ToString();
                _labelGood.text = data.GoodCount.ToString();
                _labelMiss.text = data.MissCount.ToString();
                _labelName.text = data.PlayerName.ToString();
                _labelPerfect.text = data.PerfectCount.ToString();
                _labelScore.text = data.Score.ToString();

                _labelFinalScore.text = data.FinalScore.ToString();
                _labelBuffBonus.text = "+" + data.BuffBonus.ToString() + "%";
                
                // The player's own row shows the mark and hides the follow button; other rows show
                // the button instead.
                if (data.IsMine == true)
                {
                    _spriteMyMark.gameObject.SetActive(true);
                    _goButtonFollow.SetActive(false);
                }
                else
                {
                    _spriteMyMark.gameObject.SetActive(false);
                    _goButtonFollow.SetActive(true);
                }

                // With HasAcBonus, the combo marker and bonus show. Without it, all three are
                // hidden first, and a row with no misses then shows the plain AC marker and bonus.
                // For example, HasAcBonus false, MissCount 0 and AcBonus 5 shows the AC marker
                // with "+5%".
                if (data.HasAcBonus == true)
                {
                    NGUITools.SetActive(_goAC, false);
                    NGUITools.SetActive(_goACP, true);
                    NGUITools.SetActive(_labelACBonus.gameObject, true);
                    _labelACBonus.text = "+" + data.AcBonus.ToString() + "%";
                }
                else
                {
                    NGUITools.SetActive(_goAC, false);
                    NGUITools.SetActive(_goACP, false);
                    NGUITools.SetActive(_labelACBonus.gameObject, false);
                    if (data.MissCount == 0)
                    {
                        NGUITools.SetActive(_labelACBonus.gameObject, true);
                        _goAC.SetActive(true);
                        _labelACBonus.text = "+" + data.AcBonus.ToString() + "%";
                    }
                }
                // JudgeResult values 1 to 6 each pick a sprite; any other value keeps the sprite
                // the row already had.
                switch (data.JudgeResult)
                {
                    case 1:
                        _spriteResult.spriteName = "playRoom_sprite_b43";
                        break;
                    case 2:
                            _spriteResult.spriteName = "playRoom_sprite_b17";
                        break;
                    case 3:
                            _spriteResult.spriteName = "playRoom_sprite_b16";
                        break;
                    case 4:
                            _spriteResult.spriteName = "playRoom_sprite_b15";
                        break;
                    case 5:
                            _spriteResult.spriteName = "playRoom_sprite_b14";
                        break;
                    case 6:
                            _spriteResult.spriteName = "playRoom_sprite_b13";
                        break;
                    default:
                        break;
                }
                // The rank sprite name is the prefix plus the 1-based row index, so index 0 gives
                // "common_sprite_a51"; without a Proxy the rank sprite is left unchanged.
                if (Proxy != null)
                    _squaroNornk.spriteName = "common_sprite_a5" + (1 + Proxy.GetItemIndex());
        }
    }
}
