/*
 * Parameters to reopen an invoice at a location. TargetTicketId is optional and starts null.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class ReopenInvoiceParamsFromPosDTO
    {
        public ReopenInvoiceParamsFromPosDTO()
        {
            Location = new TicketLocationDTO();
            TargetTicketId = null;
        }

        public TicketLocationDTO Location { get; set; }
        public int? TargetTicketId { get; set; }
    }
}
