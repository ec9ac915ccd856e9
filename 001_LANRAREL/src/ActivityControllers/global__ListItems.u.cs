using System.Text;
using Gameplay;

namespace ActivityControllers
{
    public class GiftCardActivity : ActivityHandler
    {
        public GiftCardActivity()
        {
        }
        #region 输入了礼品卡
        /// <summary>
        /// The card number is sent as UTF-8 bytes together with the local role id.
        /// </summary>
        public void UseGiftCard(string g)
        {
            ProtocolSender.SendProtocol(new LANRAREL.UseGiftCard(){cardnumber=new LANRAREL.Common.Octets(Encoding.UTF8.GetBytes(g)),roleid=LocalPlayer.MarkLevelUp().GetId()});
        }
        #endregion
    }
}
