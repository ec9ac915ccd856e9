/*
 * Renders one ring row of the ring shop list from a CoupleCandidate: its name, its price followed
 * by the currency, and its icon.
 */
using UnityEngine;

using DanceGame;
using Activities;
using ActivityControllers;
using ListItems;
using Gameplay;
using App.Layout;

using Metadata;

public class UIRingListItem : UIListItemBase
{
    /// <summary>
    /// Cached on the first update. _labelName being null is the only check, so all three controls
    /// are looked up together.
    /// </summary>
    private UILabel _labelName;
    private UILabel _label_price;
    private UITexture _texture;
    #region Tools
    private void FindCtrl()
    {
       
        if (_labelName == null)
        {
            _labelName = transform.Find("Check_right/Label_nameTag").GetComponent<UILabel>();
            _label_price = transform.Find("Check_right/Label_price").GetComponent<UILabel>();
            _texture = transform.Find("Check_right/Texture_itemIcon").GetComponent<UITexture>();
        }
    }
    #endregion

    /// <summary>
    /// Data that is not a CoupleCandidate leaves the row unchanged. The price label joins age and
    /// location with no separator, so age 520 with location "X" gives "520X".
    /// </summary>
    protected override void OnUpdateItem(ListItemData x)
    {
        FindCtrl();
		CoupleInfoController.CoupleCandidate data = x as CoupleInfoController.CoupleCandidate;
		if (data != null)
		{
            data.avatar.ApplyWhenReady(_texture, emptyObject);
			_labelName.text = data.Name;
			_label_price.text = data.age.ToString();
            _label_price.text += data.location;
		}
    }

    #region name data
    /// <summary>
    /// Condition that always returns true, passed to ApplyWhenReady for every row.
    /// </summary>
    private static TextureLoader.RenderCondition emptyObject = () => { return true; };
    #endregion
}
