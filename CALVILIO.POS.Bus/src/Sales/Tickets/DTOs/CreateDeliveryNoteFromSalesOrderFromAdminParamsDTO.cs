/*
 * Collects sales order ids, per-line quantities, an InternalOrderServeMode, a POS id and a
 * business day. The arrays start empty and the serve mode starts as CancelPending.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class CreateDeliveryNoteFromSalesOrderFromAdminParamsDTO
    {
        public CreateDeliveryNoteFromSalesOrderFromAdminParamsDTO()
        {
            SalesOrderIds = new int[0];
            InternalOrderServeMode = InternalOrderServeMode.CancelPending;
            QuantityByProductLine = new QuantityLineDTO[0];
            PosId = 0;
            // Defaults to today's local date at midnight, passed through the TruncToSeconds
            // extension.
            BusinessDay = DateTime.Now.Date.TruncToSeconds();
        }

        public int[] SalesOrderIds { get; set; }
        public InternalOrderServeMode InternalOrderServeMode { get; set; }
        public QuantityLineDTO[] QuantityByProductLine { get; set; }
        public DateTime BusinessDay { get; set; }
        public int PosId { get; set; }
    }
}
