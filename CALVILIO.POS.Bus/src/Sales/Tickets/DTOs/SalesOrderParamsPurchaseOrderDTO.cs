/*
 * Notes, an optional delivery date and the customer's document number for a sales order made from
 * a purchase order. The strings start empty and the date starts null.
 */
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class SalesOrderParamsPurchaseOrderDTO
    {
        public SalesOrderParamsPurchaseOrderDTO()
        {
            Notes = String.Empty;
            DeliveryDate = null;
            CustomerDocumentNumber = String.Empty;
        }

        public string Notes { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public string CustomerDocumentNumber { get; set; }
    }
}
