/*
 * MoneyCost holds one purchase's amounts split over a pay, bind and gift money type, and GetTotals
 * folds them into three buckets. FormatMoney builds a currency label from the item bag config
 * strings. SystemMessageReciever logs each incoming text message with its object's path and passes
 * it unchanged to MessageBus.
 */
using System.Collections.Generic;
using UnityEngine;
using DanceGame;

namespace Gameplay
{
    public class MoneyCost
    {
        public int Price;
        public int BindAmount;
        public int GiftAmount;
        public Metadata.MoneyType PayMoneyType;
        public Metadata.MoneyType BindMoneyType;
        public Metadata.MoneyType GiftMoneyType;

        public MoneyCost()
        {}

        public void GetTotals(out int realMoney, out int coinBinding, out int coin)
        {
            // Keys 0 to 3 are seeded first so the += lines never hit a missing key; a type whose
            // int value falls outside 0 to 3 throws KeyNotFoundException.
            var totals = new Dictionary<int, int>();
            totals[0] = 0;
            totals[3] = 0;
            totals[1] = 0;
            totals[2] = 0;

            // Amounts whose types share a key add up, e.g. Price 50 on key 0 plus GiftAmount 5 on
            // key 0 gives realMoney 55.
            totals[(int)PayMoneyType] += Price;
            totals[(int)GiftMoneyType] += GiftAmount;
            totals[(int)BindMoneyType] += BindAmount;

            realMoney = totals[0];
            // Keys 3 and 1 both count as coin, e.g. Price 40 on key 3 and BindAmount 10 on key 1
            // give coin 50 and coinBinding 0.
            coin = totals[3] + totals[1];
            coinBinding = totals[2];
        }

        public string GetText()
        {
            return FormatMoney(PayMoneyType);
        }

        public static string FormatMoney(Metadata.MoneyType money)
        {
            string priceString = string.Empty;
            var talbe = Metadata.Config.Item<Metadata.ItemBagConfig>();
            // RBinding and RAll share one label, and any other type leaves priceString as
            // string.Empty.
            switch (money)
            {
                case Metadata.MoneyType.RBinding:
                case Metadata.MoneyType.RAll:
                    priceString = talbe.bind + "R" + talbe.money;
                    break;
                case Metadata.MoneyType.R:
                    priceString = "R" + talbe.money;
                    break;
                case Metadata.MoneyType.GameCoin:
                    priceString = talbe.game_coin + talbe.money;
                    break;
            }

            return priceString;
        }
    }
}

public class SystemMessageReciever : MonoBehaviour
{
    public static int MSG_PLATFORM_LOGIN = 1;//sdk login succ
    public static int MSG_PLATFORM_LOGOUT = 2;//sdk logoff succ
    public static int MSG_PLATFORM_STATUS_MASK_CHANGE = 3;
    public static int MSG_PLATFORM_BACKTOGAME = 11;
    public static int MSG_PLATFORM_EXIT = 12;
    public static int MSG_PLATFORM_PAYORDER = 21;
    public static int MSG_PLATFORM_IAP_RECEIPT = 22;
    public static int MSG_PLATFORM_FETCH_FRIENDLIST = 23;
    public static int MSG_PLATFORM_SEND_MESSAGE_RESULT = 24;
    public static int MSG_PLATFORM_FETCH_PLAYED_FRIENDLIST = 25;
    public static int MSG_PLATFORM_BIND_LINE = 26;
    public static int MSG_TAKEPHOTO = 101;
    public static int MSG_BACK_PRESSED = 102;//capture the back key in android
    public static int MSG_SPEECHASR = 103;
    /// <summary>
    /// The raw text is logged together with the hierarchy path of the receiving object, then handed
    /// on as is.
    /// </summary>
    void SystemMessageHandler(string text)
    {
        Debug.Log("Recieved java message:"+text+" at gameObject:"+ExtendedGameObject.GetPath(this.gameObject));
        MessageBus.OnRecvSysMsg(text);

    }
}
