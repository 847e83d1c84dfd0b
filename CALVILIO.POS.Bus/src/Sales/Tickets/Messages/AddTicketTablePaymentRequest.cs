/*
 * Request for one payment on a ticket, unlike the payment array in AddTicketPaymentsRequest. It
 * also carries a prepay amount; the defaults are ticket 0, a new PaymentDTO and zero.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using System.Data.SqlTypes;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class AddTicketTablePaymentRequest : AbstractMessage
    {
        public AddTicketTablePaymentRequest()
        {
            this.TicketId = 0;
            this.Payment = new PaymentDTO();
            this.PrepayAmount = decimal.Zero;
        }
        public int TicketId { get; set; }
        public PaymentDTO Payment { get; set; }
        public decimal PrepayAmount { get; set; }
    }
}
