/*
 * Shows one exchangeable item as a list row and lets the player buy it with lucky points.
 * OnUpdateItem fills the price, name and icon from the TopicExchangeData behind the row's proxy.
 * The exchange button, wired once in FindCtrl, checks the player's points against that price and
 * asks for confirmation before sending a single-item exchange request.
 */
using ListItems;
using System;
using Metadata;
using UnityEngine;
using DanceGame;
using Gameplay;
using ActivityControllers;
using Activities;
public class UITopicExchangeItem : UIListItemBase
{

    UICheckbox _check = null;

    UILabel _itemName = null;
    UILabel _pointNum = null;
    UITexture _texture = null;
    UIImageButton _exchange = null;

    public UITopicExchangeItem()
    {

    }


    /// <summary>
    /// Controls are found and the click handler attached only while _check is null, so this runs
    /// once per row object; onClick is assigned, replacing any earlier handler.
    /// </summary>
    void FindCtrl()
    {
        if (null == _check)
        {
            _check = transform.Find("Checkbox").GetComponent<UICheckbox>();

            _itemName = transform.Find("Checkbox/Label").GetComponent<UILabel>();
            _pointNum = transform.Find("Checkbox/Label_price").GetComponent<UILabel>();

            _texture = transform.Find("Checkbox/Texture_itemIcon").GetComponent<UITexture>();

            _exchange = transform.Find("Checkbox/Button_exchange").GetComponent<UIImageButton>();

            UIEventListener.Get(_exchange.gameObject).onClick = OnExchange;
        }
    }

    void OnExchange(GameObject go)
    {
        if (Proxy == null)
        {
            return;
        }

        int index = Proxy.Index;
        if (index < 0)
        {
            return;
        }

        TopicExchangeData prob = Proxy.ListData as TopicExchangeData;
        if (prob == null)
        {
            return;
        }

        // The cost in prob.index is compared against LuckyPoints before the confirmation dialog is
        // shown.
        if (LocalPlayer.GetInstance().LuckyPoints() < prob.index)
        {
            // Example: 40 lucky points against a price of 50 ends here with exchangeError; 50
            // points or more reaches the confirmation.
            SysMessageController.Popup(TopicLottery.topicStrings.exchangeError);
            return;
        }

        string msg = string.Format(TopicLottery.topicStrings.exchangeConfirm, prob.index);

        PopupMessage exchangeMiMsg = SysMessageController.Popup(msg, PopupMessage.MessageBoxStyle.Confirm, true);
        // Only OK sends the request, for prob.ItemId with a quantity of 1; prob is captured, so
        // the id is the one bound to the row when the button was pressed.
        exchangeMiMsg.OnOk += delegate(MessageContext userdata)
        {
            BabyRequests.ExchangeItem(prob.ItemId, 1);// 兑换
        };

    }



    protected override void OnUpdateItem(ListItemData data)
    {
        FindCtrl();
        do
        {
            if (Proxy == null)
            {
                break;
            }
            int index = Proxy.Index;
            if (index < 0)
            {
                break;
            }
            TopicExchangeData prob = Proxy.ListData as TopicExchangeData;
            if (prob == null)
            {
                break;
            }

            // The price label shows index, the same field OnExchange charges.
            _pointNum.text = prob.index.ToString();

            var icon = prob.pictureItem as PictureItem;
            // Name and icon change only when pictureItem is set; otherwise the row keeps the name
            // and icon it showed before.
            if (prob.pictureItem != null)
            {
                var template = Template.GetValue(icon.ID) as IvtrItemTemplate;
                if (template != null)
                {
                    _itemName.text = template.name;
                }
                else
                {
                    _itemName.text = string.Empty;
                }
                if (!icon.IsDone)
                {
                    _texture.alpha = 0;
                }
                else
                {
                    icon.Render(_texture.gameObject);
                }
            }

        } while (false);
    }

}

namespace ListItems
{
    using ActivityControllers;

    /// <summary>
    /// Price is carried in the inherited index field and the picture in pictureItem; ItemId is what
    /// the exchange request sends.
    /// </summary>
    public class TopicExchangeData : PictureItemView
    {
        public int Quantity;
        public int ItemId;
    }
};
