/*
 * Fills one entry of a foster item list with the item's picture, name, caption and formatted tag.
 * It reports the player's pick to the owning UIBabyFoster, which it reads as the list's
 * controller. Selection is held in that dialog's curItemIdx rather than in the entry.
 */
using UnityEngine;
using Metadata;
using LANRAREL;
using LANRAREL.Rpcdata;
using ActivityControllers;
using DanceGame;

public class UIBabyFosterListItem : UIListItemBase 
{   
    #region Members
    private UICheckbox _cboxItemSelected;
    private UILabel _labelUsedDesc;
    private UILabel _labelPriceDesc;
    private UILabel _labelAptitudeValue;
    private UIImageButton _btnClearCooling;
    private UITexture _textureItem;
    private UILabel _labelItemName;
    #endregion

    #region Control references
    void FindCtrls()
    {
        if(null == _cboxItemSelected)
        {
            _cboxItemSelected = transform.Find("Checkbox").GetComponent<UICheckbox>();

            UIEventListener.Get(_cboxItemSelected.gameObject).onChecked = OnChecked;

            _labelPriceDesc = transform.Find("Label_RMBSymbol").GetComponent<UILabel>();

            _labelUsedDesc = transform.Find("Label_aptitude").GetComponent<UILabel>();

            _textureItem = transform.Find("Texture").GetComponent<UITexture>();

            _labelItemName = transform.Find("Label_name").GetComponent<UILabel>();
        }
    }
    #endregion

    #region click callback
    private void OnChecked(GameObject go, bool isCheck)
    {
        // Requires an active NGUI touch, so the handler acts on player input and not on checkbox
        // changes made while no touch is being processed.
        if (Proxy != null && UICamera.currentTouch != null && UICamera.currentTouch.current != null)
        {
            var uictrl = Parent.Controller as UIBabyFoster;            
            // Only a check on a different entry changes curItemIdx; unchecking leaves the stored
            // index as it was.
            if (isCheck && uictrl.curItemIdx != Proxy.GetItemIndex())
            {
                uictrl.curItemIdx = Proxy.GetItemIndex();
                uictrl.UpdateButonState();
            }

            Proxy.RefreshItemUI();
        }
    }
    #endregion

    #region Override
    protected override void OnUpdateItem(ListItemData d)
    {
        FindCtrls();

        PictureItemView data = d as PictureItemView;

        if (Proxy != null && Proxy.GetItemIndex() >= 0 && data != null)
        {
            var uictrl = Parent.Controller as UIBabyFoster;            
            // When the dialog has no selection, the box is cleared so a recycled entry does not
            // show a stale tick.
            if (null != uictrl && uictrl.curItemIdx < 0)
            {
                _cboxItemSelected.isChecked = false;
            }
            
            _labelPriceDesc.text = data.caption;            
            // tag is a format string, and index is its single argument.
            _labelUsedDesc.text = string.Format(data.tag, data.index);

            if (data.pictureItem != null)
            {
                var item = data.pictureItem;

                IvtrItemTemplate ivtrTemp = Template.GetValue(item.ID) as IvtrItemTemplate;

                if (ivtrTemp != null)
                {
                    _labelItemName.text = ivtrTemp.name;
                }

                // Unloaded pictures are hidden with zero alpha until a later update renders them.
                if (item.IsDone)
                {
                    item.Render(_textureItem.gameObject);
                }
                else
                {
                    _textureItem.alpha = 0.0f;
                }
            }
        }

    }
    #endregion
}
