/*
 * Holds one recharge order: its server order id, product, RMB amount and state. RechargeService
 * changes these through the internal setters, and other code reads them through the getters.
 */
using System;

namespace Activities
{
    public class PayOrder
    {
        /// <summary>
        /// A new order is Created, because that is the first member with value 0; RechargeService
        /// then moves it to Pending, Paid and Completed, or to Failed.
        /// </summary>
        public enum PayOrderState
        {
            Created,
            Pending,
            Paid,
            Completed,
            Expired,
            Failed
        }

        public String description;
        public delegate void PayOrderCallback(PayOrder win);
        /// <summary>
        /// settledCallback runs when the order receives its id; notifyCallback runs when the
        /// server's result notify arrives.
        /// </summary>
        public PayOrderCallback settledCallback;
        public PayOrderCallback notifyCallback;

        private long orderId;
        private int productId;
        private int rmbAmount;
        private PayOrderState state;

        internal void SetOrderId(long h)
        {
            orderId = h;
        }

        public long GetOrderId()
        {
            return orderId;
        }

        internal void SetProductId(int h)
        {
            productId = h;
        }

        public int GetProductId()
        {
            return productId;
        }

        internal void SetRmbAmount(int h)
        {
            rmbAmount = h;
        }

        public int GetRmbAmount()
        {
            return rmbAmount;
        }

        internal void SetState(PayOrderState h)
        {
            state = h;
        }

        public PayOrderState GetState()
        {
            return state;
        }
    }
}
