/*
 * Pairs a ticket line id with a decimal quantity, both starting at zero.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class ClosingQuantityDTO
    {
        public ClosingQuantityDTO()
        {
            TicketLineId = 0;
            Quantity = 0;
        }
        public int TicketLineId { get; set; }
        public decimal Quantity { get; set; }
    }
}
