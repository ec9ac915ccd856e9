/*
 * Draws one stage entry of a chapter list from a ChapterController.StageEntry: name, description,
 * cover texture, and the lock group with its unlock level.
 */
using UnityEngine;
using ActivityControllers;
using App.Layout;
using DanceGame;

public class UIChapterItem : UIListItemBase
{
    UILabel Label_levelName;
    UILabel Label_levelNumber;
    UITexture cover;
    TextureLoader covertexture;
    GameObject goLock;
    UILabel Label_unlockLevel;
    UILabel Label_unlockLevelTitle;

    /// <summary>
    /// The lookup runs once, and the two unlock labels are read with GetComponentNull.
    /// </summary>
    void FindCtrl()
    {
        if (Label_levelName == null)
        {
            Label_levelName = transform.Find("Label_levelName").GetComponent<UILabel>();
            Label_levelNumber = transform.Find("Label_levelNumber").GetComponent<UILabel>();
            cover = transform.Find("Texture").GetComponent<UITexture>();
            goLock = transform.Find("ctrlgroup_lock").gameObject;
            Label_unlockLevel = ExtendedGameObject.GetComponentNull<UILabel>(transform,"Label_unlockLevel");
            Label_unlockLevelTitle = ExtendedGameObject.GetComponentNull<UILabel>(transform,"Label_unlockLevelTitle");
        }
    }
    protected override void OnUpdateItem(ListItemData data)
    {
        FindCtrl();
        ChapterController.StageEntry item = data as ChapterController.StageEntry;
        // Entries whose proxy index is negative are left as they are.
        if (item != null && Proxy.Index >= 0)
        {
            Label_levelName.text = item.Name;
            Label_levelNumber.text = item.Description;
            // Releases the previous cover loader before starting one for this entry's cover path.
            if (covertexture != null)
            {
                covertexture.Release();
            }
            covertexture = new TextureLoader(item.CoverPath);
            // The local copy lets the predicate check that this loader is still the item's current
            // one. A late load for an earlier entry therefore cannot replace the cover of the
            // entry now shown.
            TextureLoader tmp = covertexture;
            tmp.ApplyWhenReady(cover, () => covertexture == tmp);

            // The lock group is active when IsLocked is true.
            NGUITools.SetActive(goLock, item.IsLocked);
            // The unlock-level labels show only when IsLocked is true and the required level is
            // above 0.
            NGUITools.SetActive(Label_unlockLevel.gameObject, item.IsLocked == true && item.OpenLowestLevel > 0);
            NGUITools.SetActive(Label_unlockLevelTitle.gameObject, item.IsLocked == true && item.OpenLowestLevel > 0);
            // The number is set even while the labels are hidden.
            Label_unlockLevel.text = item.OpenLowestLevel.ToString();
        }
    }

}
