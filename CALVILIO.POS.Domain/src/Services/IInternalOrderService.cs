using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Services
{
    /// <summary>
    /// Sales order related to a purchase order
    /// Purchase Order -> Sales Order
    /// </summary>
    public interface IInternalOrderService
    {
        /// <summary>
        /// A Sales Order is created from a given Purchase Order.
        /// </summary>
        /// <returns>The created SalesOrder</returns>
        SalesOrder CreateFromPurchaseOrder(PurchaseOrder purchaseOrder);

        /// <summary>
        /// The inverse of CreateFromPurchaseOrder for a purchase order that was already turned into
        /// a sales order.
        /// </summary>
        void CancelFromPurchaseOrder(PurchaseOrder purchaseOrder);
    }
}
