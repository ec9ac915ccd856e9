/*
 * Tracks recharge orders from creation to settlement. StartRecharge records a new order as Created
 * and asks the server for an order id. Each id reply goes to the oldest Created order, which
 * becomes Pending and can then be handed to platform payment by ForwardPendingOrder. A platform
 * pay message moves Pending to Paid, and the server's notify moves Paid to Completed or Pending to
 * Failed. Two static tables hold the orders: one list per state, and a map by order id filled once
 * an id is known. RegisterServiceHandlers must run before any reply reaches this class.
 */
using System.Collections.Generic;

using ListItems;
using DanceGame;
using LANRAREL;
using LANRAREL.IO;
using UnityEngine;
using ActivityControllers;
using Gameplay;
using App.Layout;
using EResult = Gameplay.HandleResult;
namespace Activities
{
    public class RechargeService
    {
        /// <summary>
        /// UpdateNewOrder creates each list on demand and moves an order between lists, so an order
        /// sits in the list of its current state.
        /// </summary>
        private static Dictionary<PayOrder.PayOrderState, List<PayOrder>> ordersByState = new Dictionary<PayOrder.PayOrderState, List<PayOrder>>();
        /// <summary>
        /// Only orders that have received an id are added here; the notify and pay handlers look
        /// orders up by that id.
        /// </summary>
        private static Dictionary<long, PayOrder> ordersById                            = new Dictionary<long, PayOrder>();

        public static void RegisterServiceHandlers()
        {
            MessageBus.Register("Recharge.RechargeService", 10022, 3000, new MessageBus.ProtocolHandler(OnOrderIdNotify));
            MessageBus.Register("Recharge.RechargeService", 8863, 3000, new MessageBus.ProtocolHandler(OnGetUserOrderResponse));
            // The platform pay result arrives as a string array, so it is registered as a
            // MessageHandler rather than a ProtocolHandler.
            MessageBus.Register("Recharge.RechargeService", SystemMessageReciever.MSG_PLATFORM_PAYORDER, 3000, new MessageBus.MessageHandler(PayOver));
        }

        // 创建订单


        public static PayOrder StartRecharge(int rmb, int productId)
        {
            PayOrder tTT = new PayOrder();
            tTT.SetProductId(productId);
            tTT.SetRmbAmount(rmb);
            // Passing Created as both states still enrolls the order. A new PayOrder is already
            // Created, so the guard passes, Remove finds nothing, and Add places the order at the
            // end of the Created list.
            RechargeService.UpdateNewOrder(PayOrder.PayOrderState.Created, PayOrder.PayOrderState.Created, tTT);
            // The id reply is paired with the oldest Created order, so orders receive ids in
            // creation order.
            RechargeService.SendGetUserOrder();
            return tTT;
        }

        private static void SendGetUserOrder()
        {
            ProtocolSender.SendProtocol(new GetUserFillOrder { roleid = LocalPlayer.GetInstance().GetId(), serverid = NetworkSession.Instance().ProfileIndex() });
        }

        public static void ForwardPendingOrder(PayOrder idSign, string data)
        {
            // Only a Pending order, which already has its id, is passed on; orders in any other
            // state return quietly.
            if (idSign.GetState() != PayOrder.PayOrderState.Pending)
            {
                return;
            }

            Debug.Log("Pay order:" + idSign.GetOrderId() + ", with rmb:" + idSign.GetRmbAmount() + ", with desc:'" + data + "'");
            PlatformObject.GetInstance().RequestPayment(idSign, data);

        }

        #region Notifies from server
        /// <summary>
        /// Feedback for SendGetUserOrder
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private static bool OnGetUserOrderResponse(Protocol p)
        {
            GetUserFillOrder_Re resp = p as GetUserFillOrder_Re;
            List<PayOrder> unknownOrders    = null;
            // The Created list is held by reference, so after UpdateNewOrder removes this order,
            // the count checked below already excludes it.
            if (ordersByState.TryGetValue(PayOrder.PayOrderState.Created, out unknownOrders) && unknownOrders.Count > 0)
            {
                // Add appends, so index 0 is the oldest order still waiting. With orders A and B
                // created, the first reply gives A its id and asks again, and the second reply
                // gives B its id.
                var latestUnknown       = unknownOrders[0];
                latestUnknown.SetOrderId(resp.order);
                Debug.Log("OrderID settled:" + latestUnknown.GetOrderId());
                ordersById[latestUnknown.GetOrderId()] = latestUnknown;

                UpdateNewOrder(PayOrder.PayOrderState.Created, PayOrder.PayOrderState.Pending, latestUnknown);
                if (latestUnknown.settledCallback != null)
                {
                    latestUnknown.settledCallback(latestUnknown);
                }
                // Check again..
                if (unknownOrders.Count > 0)
                {
                    SendGetUserOrder();
                }
            }
            return false;
        }

        /// <summary>
        /// 服务器告知充值成功
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private static bool OnOrderIdNotify(Protocol p)
        {
            GameOrderIdNotify notify = p as GameOrderIdNotify;
            long orderId             = notify.game_orderid;
            Debug.Log("Recieve Order Notify for id:" + orderId);
            // A zero order id is ignored.
            if (orderId != 0L)
            {
                PayOrder order;
                if (!ordersById.TryGetValue(orderId, out order))
                {
                    return false;
                }
                // On success the move is from Paid. An order still Pending is left unchanged by
                // the guard, while the popup and the callback still run.
                if (notify.retcode == 0)
                {
                    UpdateNewOrder(PayOrder.PayOrderState.Paid, PayOrder.PayOrderState.Completed, order);
                    SysMessageController.Popup("Order Success , amount: " + notify.cash + ", id:" + orderId);
                }
                else
                {
                    // On failure the move is from Pending, so an order already Paid stays Paid.
                    UpdateNewOrder(PayOrder.PayOrderState.Pending, PayOrder.PayOrderState.Failed, order);
                    SysMessageController.PopupById(notify.retcode);
                }
                // The callback runs for both outcomes, once the state move has been attempted.
                if (order.notifyCallback != null)
                {
                    order.notifyCallback(order);
                }
            }
            return false;            
        }
        
        /// <summary>
        /// 前台服务器充值完成
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private static bool PayOver(string[] message)
        {
            // message[0] carries the order id and message[1] the return code. Parse throws on text
            // that is not a number.
            long orderId            = long.Parse(message[0]);
            int retCode             = int.Parse(message[1]);
            Debug.Log("PayOver:" + orderId + ",ret:" + retCode);
            PayOrder order;
            if (!ordersById.TryGetValue(orderId, out order))
            {
                return false;
            }
            // A nonzero return code leaves the order Pending.
            if (retCode == 0)
            {
                UpdateNewOrder(PayOrder.PayOrderState.Pending, PayOrder.PayOrderState.Paid, order);
            }
            return false;
        }
        #endregion


        /// <summary>
        /// Move to the new state list.
        /// </summary>
        /// <param name="fromState"></param>
        /// <param name="toState"></param>
        /// <param name="order"></param>
        private static void UpdateNewOrder(PayOrder.PayOrderState fromState, PayOrder.PayOrderState toState, PayOrder order)
        {
            // A move is refused when the order is not in fromState, unless the target is Created.
            // For example, a Pending order given Paid to Completed comes back unchanged.
            if (order.GetState() != fromState && toState != PayOrder.PayOrderState.Created)
            {
                return;
            }
            List<PayOrder> targetGDS1 = null;
            if (!ordersByState.TryGetValue(fromState, out targetGDS1))
            {
                targetGDS1 = new List<PayOrder>();
                ordersByState.Add(fromState, targetGDS1);
            }
            List<PayOrder> targetGDS2 = null;
            if (!ordersByState.TryGetValue(toState, out targetGDS2))
            {
                targetGDS2 = new List<PayOrder>();
                ordersByState.Add(toState, targetGDS2);
            }
            // Remove does nothing when the order is absent, as it is for a fresh order being
            // enrolled.
            targetGDS1.Remove(order);
            targetGDS2.Add(order);
            order.SetState(toState);
        }
    }
}
