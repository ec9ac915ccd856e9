/*
 * Fills the stage-requirement dialog for the current stage each time it is shown. OnPostInit
 * caches three condition labels, the song-name label, badge sprite groups of one, two and three
 * sprites, and four groups of title objects. OnShowDialog asks StageManager for each condition's
 * text and badges, sizing each badge request to its sprite group, then writes the stage title
 * followed by the sub-chapter name.
 */
using UnityEngine;
using Activities;

public class UIPlayRoomStageInfo : MBDlgBase
{
    UILabel _labelName;
    /// <summary>
    /// Index i of _labelConditions pairs with _spriteBadges[i], so both arrays have to keep the
    /// same length of 3.
    /// </summary>
    UILabel[] _labelConditions = new UILabel[3];
    UISprite[][] _spriteBadges = new UISprite[3][];
    GameObject[][] _titles = new GameObject[4][];

    protected override void OnPostInit()
    {
        for (int i = 0; i < _labelConditions.Length; ++i)
        {
            _labelConditions[i] = GetDlgItem<UILabel>("label_requirement" + (i + 1));
        }
        _labelName = GetDlgItem<UILabel>("label_songName");
        // 任务列表
        _spriteBadges[0] = new UISprite[] {
            GetDlgItem<UISprite>("Sprite (common_sprite_a161)"),
        };
        _spriteBadges[1] = new UISprite[] {
            GetDlgItem<UISprite>("Sprite (common_sprite_a161)2"),
            GetDlgItem<UISprite>("Sprite (common_sprite_a161)3"),
        };
        _spriteBadges[2] = new UISprite[] {
            GetDlgItem<UISprite>("Sprite (common_sprite_a161)4"),
            GetDlgItem<UISprite>("Sprite (common_sprite_a161)5"),
            GetDlgItem<UISprite>("Sprite (common_sprite_a159)")
        };
        _titles[0] = new GameObject[] { transform.Find("P_levelRequirement/gequxianshi_new_zu1/gequxianshi_new_02_obj/Label").gameObject, };
        _titles[1] = new GameObject[] { transform.Find("P_levelRequirement/gequxianshi_new_zu2/Sprite (common_sprite_a161)").gameObject, };
        _titles[2] = new GameObject[] { transform.Find("P_levelRequirement/gequxianshi_new_zu3/Sprite (common_sprite_a161)2").gameObject, transform.Find("P_levelRequirement/gequxianshi_new_zu3/Sprite (common_sprite_a161)3").gameObject, };
        _titles[3] = new GameObject[] { transform.Find("P_levelRequirement/gequxianshi_new_zu4/Sprite (common_sprite_a161)4").gameObject,
                                    transform.Find("P_levelRequirement/gequxianshi_new_zu4/Sprite (common_sprite_a161)5").gameObject,
                                    transform.Find("P_levelRequirement/gequxianshi_new_zu4/Sprite (common_sprite_a159)").gameObject,};
    }

    protected override void OnShowDialog()
    {
        int currentChapterId = StageManager.GetInstance().GetCurrentStageId();
        for (int i = 0; i < _labelConditions.Length; ++i)
        {
            // The badge query uses grade i + 1 while the condition text uses index i; the count is
            // the group size, so condition 0 asks for one badge and condition 2 for three.
            Metadata.SubChapterTemplate.BadgeType[] badgeType = StageManager.GetInstance().GetGradeBadges(currentChapterId, i + 1, _spriteBadges[i].Length);
            string strCondition = StageManager.GetInstance().GetConditionText(currentChapterId, i);
            _labelConditions[i].text = strCondition;
            UIChapterRoot.ShowBadgeIcon(_spriteBadges[i], badgeType);
        }
        string strName = StageManager.GetInstance().GetSubChapterTemplate(currentChapterId).name;
        string sceneName = StageManager.GetInstance().GetStageTitle(currentChapterId);
        // Joined with no separator: title "A" and name "B" give "AB".
        strName = sceneName + strName;
        _labelName.text = strName;
        // All four requirement groups are reactivated on every show.
        transform.Find("P_levelRequirement/gequxianshi_new_zu1").gameObject.SetActive(true);
        transform.Find("P_levelRequirement/gequxianshi_new_zu2").gameObject.SetActive(true);
        transform.Find("P_levelRequirement/gequxianshi_new_zu3").gameObject.SetActive(true);
        transform.Find("P_levelRequirement/gequxianshi_new_zu4").gameObject.SetActive(true);
    }
}
