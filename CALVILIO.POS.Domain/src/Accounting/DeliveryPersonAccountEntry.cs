/*
 * Immutable row holding one delivery person's orders in progress, delivered orders and balance;
 * BalanceReport also uses it for the summed total row.
 */
namespace CALVILIO.POS.Domain.Accounting
{
    public class DeliveryPersonAccountEntry
    {
        private readonly string name;
        private readonly int deliveringOrders;
        private readonly int deliveredOrders;
        private readonly decimal balance;

        /// <summary>
        /// All values are fixed here, and the class offers no way to change them afterwards.
        /// </summary>
        public DeliveryPersonAccountEntry(string name, int deliveringOrders, int deliveredOrders, decimal balance)
        {
            this.name = name;
            this.deliveringOrders = deliveringOrders;
            this.deliveredOrders = deliveredOrders;
            this.balance = balance;
        }

        public string Name => name;

        public int DeliveringOrders => deliveringOrders;

        public int DeliveredOrders => deliveredOrders;

        public decimal Balance => balance;
    }
}
