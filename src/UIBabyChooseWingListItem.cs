/*
 * Drives one entry of the wing-choosing list: it shows the wing item's picture and name, plus
 * either a choose button or a wear button with a worn marker. An entry's list position i stands
 * for wing number i+1 and for bit i of the baby's wingid mask, so both display and clicks depend
 * on the order in which the dialog added items. Clicks on either button go through OnWingSelected.
 * That method either asks the player to confirm a paid activation or sends a wear request with a
 * wing number or 0, then closes the dialog through the controller.
 */
using UnityEngine;
using Metadata;
using LANRAREL;
using ActivityControllers;
using DanceGame;
using ListItems;

public class UIBabyChooseWingListItem : UIListItemBase 
{   
    #region Members
    private UICheckbox _cboxItemSelected;
    private UITexture _textureItem;
    private UILabel _labelItemName;
    private UILabel _labelWearOrOff;
    private UIImageButton _btnChooseWing;
    private UIImageButton _btnWearWing;
    private UISprite _spriteChecked;
    #endregion

    #region Control references
    void FindCtrls()
    {
        // Controls are looked up and click handlers attached once per item instance, keyed on
        // _textureItem; without the guard every update would add another pair of handlers.
        if(null == _textureItem)
        {
            _cboxItemSelected = transform.Find("Checkbox").GetComponent<UICheckbox>();

            _textureItem = transform.Find("Texture").GetComponent<UITexture>();

            _labelItemName = transform.Find("Label_name").GetComponent<UILabel>();

            _btnChooseWing = transform.Find("Button_confirm").GetComponent<UIImageButton>();
            _btnWearWing = transform.Find("Button_wear").GetComponent<UIImageButton>();

            _labelWearOrOff = _btnWearWing.transform.Find("Labe_wear").GetComponent<UILabel>();
            
            _spriteChecked = transform.Find("sprite_wearing").GetComponent<UISprite>();
                     
            UIEventListener.Get(_btnChooseWing.gameObject).onClick += OnWingSelected;
            UIEventListener.Get(_btnWearWing.gameObject).onClick += OnWingSelected;
        }
    }
    #endregion

    private void OnWingSelected(GameObject go)
    {
        if (Proxy != null && Proxy.GetItemIndex() >= 0)
        {
            BabyInfoController inst = Parent.Controller as BabyInfoController;
            if (inst != null)
            {
                LANRAREL.Rpcdata.GBabyStage4Info babyData;
                BabyManager.BabyDetail curBabyDetailData = inst.GetSelectedBabyDetail();
                if (curBabyDetailData != null && curBabyDetailData.m_pBaby != null)
                {
                    babyData = curBabyDetailData.m_pBaby as LANRAREL.Rpcdata.GBabyStage4Info;
                    if (babyData != null && 0 < babyData.talent_level)
                    {
                        // Example: the third entry has index 2, so windId is 3 and the tested bit
                        // is 1<<2 = 4; a wingid of 5 (binary 101) has that bit set and takes the
                        // else branch.
                        int windId = Proxy.GetItemIndex() + 1;
                        if (babyData.wingid == 0 || (babyData.wingid & (1 << Proxy.GetItemIndex())) == 0)
                        {
                            // A clear bit means the wing is not activated yet, so the player must
                            // confirm a paid activation. If the shop item is missing, the hint is
                            // shown unformatted; otherwise the price and currency text are its
                            // format arguments.
                            string hint_string = BabyManager.BabyConfig2.choose_wing_hint;
                            var item = Shop.FindItemInShop(BabyManager.BabyConfig2.chooseTalentWingItemId);
                            if (item != null)
                            {
                                var money = item.ComputeMoney(1);
                                hint_string = string.Format(BabyManager.BabyConfig2.choose_wing_hint, money.Price, money.GetText());
                            }

                            var diaDlgGo = SysMessageController.Popup(hint_string,
                                PopupMessage.MessageBoxStyle.Confirm, true);
                            // The request uses the baby id and windId captured at click time and
                            // runs only when the player presses OK.
                            diaDlgGo.OnOk += (MessageContext userdata) =>
                            {
                                BabyRequests.ActivateTalentWing(curBabyDetailData.m_data.id, windId);

                                inst.ShowChooseWingDialog(false);
                            };
                        }
                        else
                        {
                            // For an activated wing, this sends 0 if its number equals
                            // unactive_wing, and its own number otherwise; e.g. unactive_wing 3 on
                            // the third entry sends 0. The dialog closes without waiting for a
                            // reply.
                            RequestSender.SendBabyTalentWingUnactivate(curBabyDetailData.m_data.id, babyData.unactive_wing == windId ? 0 : windId);
                            inst.ShowChooseWingDialog(false);
                        }
                    }
                }
               
            }
        }
    }

    #region Override

    protected override void OnUpdateItem(ListItemData d)
    {
        FindCtrls();

        PictureItemView data = d as PictureItemView;

        if (Proxy != null && Proxy.GetItemIndex() >= 0 && data != null)
        {
            BabyInfoController inst = Parent.Controller as BabyInfoController;
            if (inst != null)
            {
                BabyManager.BabyDetail curBabyDetailData = inst.GetSelectedBabyDetail();
                if (curBabyDetailData != null && curBabyDetailData.m_pBaby != null)
                {
                    LANRAREL.Rpcdata.GBabyStage4Info babyData = curBabyDetailData.m_pBaby as LANRAREL.Rpcdata.GBabyStage4Info;

                    // Defaults show only the choose button and are applied before the baby checks,
                    // so a recycled entry whose bit is clear does not keep wear controls from
                    // earlier data.
                    NGUITools.SetActive(_btnWearWing.gameObject, false);
                    NGUITools.SetActive(_btnChooseWing.gameObject, true);
                    NGUITools.SetActive(_spriteChecked.gameObject, false);
                    if (babyData != null && 0 < babyData.talent_level)
                    {
                        int wingIdMask = babyData.wingid & (1 << Proxy.GetItemIndex());
                        if (wingIdMask > 0)
                        {
                            NGUITools.SetActive(_btnWearWing.gameObject, true);
                            NGUITools.SetActive(_btnChooseWing.gameObject, false);
                            NGUITools.SetActive(_spriteChecked.gameObject, true);
                        }

                        // The wear label compares unactive_wing with this entry's wing number, the
                        // same index+1 rule that OnWingSelected uses.
                        if (babyData.unactive_wing == Proxy.GetItemIndex() + 1)
                        {
                            _labelWearOrOff.text = BabyManager.BabyConfig2.active_wing_hint4;
                        }
                        else
                        {
                            _labelWearOrOff.text = BabyManager.BabyConfig2.active_wing_hint5;
                        }
                    }

                }
            }
           
            if (data.pictureItem != null)
            {
                var item = data.pictureItem;

                IvtrItemTemplate ivtrTemp = Template.GetValue(item.ID) as IvtrItemTemplate;

                if (ivtrTemp != null)
                {
                    _labelItemName.text = ivtrTemp.name;
                }

                // While the picture is not loaded, the texture is hidden with zero alpha instead
                // of being rendered.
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
