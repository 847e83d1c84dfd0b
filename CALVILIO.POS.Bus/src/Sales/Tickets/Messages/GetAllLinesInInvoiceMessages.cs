/*
 * Request and response pair. The request names an invoice by integer id, defaulting to 0. The
 * response returns an array of TicketLineDTO.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetAllLinesInInvoiceRequest : AbstractMessage
    {
        public GetAllLinesInInvoiceRequest()
        {
            InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }

    [TypeScriptMessage]
    public class GetAllLinesInInvoiceResponse : AbstractMessage
    {
        public GetAllLinesInInvoiceResponse()
        {
            // Lines starts as a zero-length array, so a response that is never filled holds an
            // empty list rather than null.
            Lines = new TicketLineDTO[0];
        }

        public TicketLineDTO[] Lines { get; set; }
    }
}
