/*
 * Holds the same sales order ids, per-line quantities and serve mode as the admin variant, without
 * a POS id or business day. The arrays start empty and the mode starts as CancelPending.
 */
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class CreateDeliveryNoteFromSalesOrderParamsFromPosDTO
    {
        public CreateDeliveryNoteFromSalesOrderParamsFromPosDTO()
        {
            SalesOrderIds = new int[0];
            InternalOrderServeMode = InternalOrderServeMode.CancelPending;
            QuantityByProductLine =  new QuantityLineDTO[0];
        }

        public int[] SalesOrderIds { get; set; }
        public InternalOrderServeMode InternalOrderServeMode { get; set; }
        public QuantityLineDTO[] QuantityByProductLine { get; set; }
    }
}
