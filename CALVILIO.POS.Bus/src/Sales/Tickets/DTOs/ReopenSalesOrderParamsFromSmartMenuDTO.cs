/*
 * SmartMenu counterpart of the sales-order reopen parameters: a location plus a nullable Int32
 * target ticket id that starts null.
 */
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class ReopenSalesOrderParamsFromSmartMenuDTO
    {
        public ReopenSalesOrderParamsFromSmartMenuDTO()
        {
            Location = new TicketLocationDTO();
            TargetTicketId = null;
        }

        public TicketLocationDTO Location { get; set; }
        public Int32? TargetTicketId { get; set; }

    }
}
