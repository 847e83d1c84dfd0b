/*
 * Request message carrying a ticket id, a partial-refund flag and an InvoiceParamsFromPosDTO.
 * TicketId starts at 0 and Params starts as a default instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class RefundTicketFromPosRequest : AbstractMessage
    {
        public RefundTicketFromPosRequest()
        {
            TicketId = 0;
            Params = new InvoiceParamsFromPosDTO();
        }

        public int TicketId { get; set; }
        /// <summary>
        /// The constructor does not set this flag, so it takes the bool default of false.
        /// </summary>
        public bool IsInvoicePartialRefund { get; set; }
        public InvoiceParamsFromPosDTO Params { get; set; }
    }
}
