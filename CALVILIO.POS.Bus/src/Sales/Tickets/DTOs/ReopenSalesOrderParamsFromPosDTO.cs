/*
 * Parameters to reopen a sales order from the POS: a location and an optional target ticket id
 * that is null by default.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class ReopenSalesOrderParamsFromPosDTO
    {
        public ReopenSalesOrderParamsFromPosDTO()
        {
            Location = new TicketLocationDTO();
            TargetTicketId = null;
        }

        public TicketLocationDTO Location { get; set; }
        public int? TargetTicketId { get; set; }

    }
}
