/*
 * Request carrying a ticket id, a batch of payments and a prepay amount. The constructor starts
 * with ticket 0, an empty payment array and a zero prepay.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using System.Data.SqlTypes;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class AddTicketPaymentsRequest : AbstractMessage
    {
        public AddTicketPaymentsRequest()
        {
            this.TicketId = 0;
            this.Payments = new PaymentDTO[0];
            this.PrepayAmount = decimal.Zero;
        }
        public int TicketId { get; set; }
        /// <summary>
        /// Holds an array of payments, whereas AddTicketTablePaymentRequest holds a single
        /// PaymentDTO.
        /// </summary>
        public PaymentDTO[] Payments { get; set; }
        public decimal PrepayAmount { get; set; }
    }

}
