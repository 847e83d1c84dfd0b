/*
 * Request pairing a ticket id with a single PaymentDTO instead of invoice params. Payment starts
 * as a new instance and TicketId starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CloseTicketFromTablePaymentRequest : AbstractMessage
    {
        public CloseTicketFromTablePaymentRequest()
        {
            this.Payment = new PaymentDTO();
            this.TicketId = 0;
        }
        public PaymentDTO Payment { get; set; }

        public int TicketId { get; set; }
    }
}
