/*
 * Result of splitting a ticket: the original ticket id, the Left and Right tickets, the closing
 * quantities and an Error text. The error starts empty, the id starts at zero and both tickets
 * start as new empty tickets.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class TicketDivisionDTO
    {
        public TicketDivisionDTO()
        {
            OriginalTicketId = 0;
            Left = new TicketDTO();
            Right = new TicketDTO();
            Error = string.Empty;
            ClosingQuantities = new ClosingQuantityDTO[0];
        }

        public TicketDTO Left { get; set; }
        public TicketDTO Right { get; set; }
        public string Error { get; set; }
        public ClosingQuantityDTO[] ClosingQuantities { get; set; }
        public int OriginalTicketId { get; set; }
    }
}
