/*
 * Records a delivered quantity for one sales-order line and the sold lot it came from. The
 * constructor fills the readonly fields and does no validation, so zero, negative or null values
 * are stored as given.
 */
namespace CALVILIO.POS.Domain.Ordering
{
    public class SaleOrderDeliveredQuantity
    {
        private readonly int saleOrderId;
        private readonly int saleOrderLineId;
        private readonly decimal quantity;
        private readonly SoldLot lot;

        public SaleOrderDeliveredQuantity(int saleOrderId, int saleOrderLineId, decimal quantity, SoldLot lot)
        {
            this.saleOrderId = saleOrderId;
            this.saleOrderLineId = saleOrderLineId;
            this.quantity = quantity;
            this.lot = lot;
        }

        public int SaleOrderId
        {
            get { return saleOrderId; }
        }

        public int SaleOrderLineId
        {
            get { return saleOrderLineId; }
        }

        public decimal Quantity
        {
            get { return quantity; }
        }

        public SoldLot Lot
        {
            get { return lot; }
        }
    }
}
