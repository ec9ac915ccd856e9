/*
 * Draws one row of the formula list and handles selecting it. Clicking a row sets
 * BabySkillController.SelectedFormulaIndex and asks the controller to refresh the material panel.
 * Each update sets the checkbox from that index, shows the lock overlays for a formula whose
 * unlock item is not yet unlocked, and renders the icon prepared by MakeItemData once it has
 * downloaded.
 */
using ActivityControllers;
using DanceGame;
using LANRAREL.Rpcdata;
using Metadata;
using UnityEngine;

public class MakeItemListItemUI : UIListItemBase
{
    private UICheckbox check;
    private UILabel name;
    private UITexture texture;
    private GameObject goFrontCond;
    private GameObject goFrontCondBg;
    private GameObject goLock;

    public MakeItemListItemUI()
    {
    }

    /// <summary>
    /// Clicking the row that is already selected does nothing. In the editor the hint is also shown
    /// on click.
    /// </summary>
    private void OnClickItem(GameObject go)
    {
        MakeItemEntry entry = Proxy.GetItemData() as MakeItemEntry;
        if (entry != null && entry.ItemData != null)
        {
            BabySkillController controller = UIControllerManager.GetUIController<BabySkillController>("UIBabySkillController");
            if (controller.SelectedFormulaIndex == entry.ItemData.FormulaIndex)
            {
                return;
            }
            controller.SelectedFormulaIndex = entry.ItemData.FormulaIndex;
            Debug.Log("curSelectedIMFIdx : " + controller.SelectedFormulaIndex);
            ItemMakeFormulaTemplate formula = BabyManager.Instance().GetMakeFormula(entry.ItemData.FormulaIndex);
            if (formula != null)
            {
                controller.OnFormulaChanged(formula);
                if (Application.isEditor)
                {
                    OnHint();
                }
            }
        }
    }

    /// <summary>
    /// Shows nothing when the formula is gone or no HintItemId was chosen. The hint is anchored to
    /// the checkbox collider.
    /// </summary>
    private void OnHint()
    {
        MakeItemEntry entry = (MakeItemEntry)Proxy.GetItemData();
        if (entry != null && entry.ItemData != null)
        {
            ItemMakeFormulaTemplate formula = BabyManager.Instance().GetMakeFormula(entry.ItemData.FormulaIndex);
            if (formula != null && entry.ItemData.HintItemId > 0)
            {
                ItemHintController.Show(entry.ItemData.HintItemId, check.collider as BoxCollider);
            }
        }
    }

    private void FindCtrl()
    {
        // Controls are cached and handlers attached only on the first call, guarded by check being
        // null, so repeated updates do not add duplicate click or hint handlers.
        if (check == null)
        {
            check = transform.Find("Checkbox").GetComponent<UICheckbox>();
            name = transform.Find("Checkbox/Label_itemName").GetComponent<UILabel>();
            texture = transform.Find("Checkbox/Texture_itemIcon").GetComponent<UITexture>();
            goFrontCond = transform.Find("Checkbox/Label_condition").gameObject;
            goFrontCondBg = transform.Find("Checkbox/sprite_condition").gameObject;
            goLock = transform.Find("Checkbox/sprite_lock").gameObject;
            UIEventListener.Get(check.gameObject).onClick += new UIEventListener.ClickHandler(OnClickItem);
            UIHintListener.AttachHint(check.gameObject, new System.Action(OnHint));
            texture.material = null;
        }
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        FindCtrl();
        MakeItemEntry entry = (MakeItemEntry)data;
        if (Proxy != null && entry != null && entry.ItemData != null)
        {
            BabySkillController controller = UIControllerManager.GetUIController<BabySkillController>("UIBabySkillController");
            MakeItemData itemData = entry.ItemData;
            ItemMakeFormulaTemplate formula = BabyManager.Instance().GetMakeFormula(itemData.FormulaIndex);
            if (controller != null && formula != null)
            {
                int selectedIndex = controller.SelectedFormulaIndex;
                if (selectedIndex == itemData.FormulaIndex)
                {
                    check.isChecked = true;
                }
                else
                {
                    check.Reset();
                }
                name.text = formula.name;
                // Uses the same unlock rule as MakeItemData.RefreshIcon and
                // BabySkillController.RefreshSelectedFormula, so the lock overlay matches the icon
                // and the material panel.
                bool locked = true;
                if (formula.unlockCondItemId == 0)
                {
                    locked = false;
                }
                GBabyWorkInfo workInfo = BabyManager.Instance().WorkInfo;
                if (workInfo != null && workInfo.work_unlock_skills != null && workInfo.work_unlock_skills.Contains(formula.unlockCondItemId))
                {
                    locked = false;
                }
                if (locked)
                {
                    NGUITools.SetActive(goFrontCond, true);
                    NGUITools.SetActive(goFrontCondBg, true);
                    NGUITools.SetActive(goLock, true);
                }
                else
                {
                    NGUITools.SetActive(goFrontCond, false);
                    NGUITools.SetActive(goFrontCondBg, false);
                    NGUITools.SetActive(goLock, false);
                }
                // Until the PictureItem has downloaded, the texture is hidden. The update queued
                // by MakeItemEntry.StartLoading then renders it.
                PictureItem picture = itemData.Icon as PictureItem;
                if (picture == null || !picture.IsDone)
                {
                    texture.alpha = 0f;
                    Debug.Log("~~~~~~~~~~~~~~~~~~~~CurrentItem == null:" + (null == picture));
                }
                else
                {
                    picture.Render(texture.gameObject);
                }
            }
        }
    }
}
