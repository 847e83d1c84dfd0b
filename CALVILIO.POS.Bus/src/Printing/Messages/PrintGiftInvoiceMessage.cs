/*
 * Request for printing a gift invoice, answered by PrintGiftTicketResponse, which adds no
 * properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class PrintGiftInvoiceRequest : AbstractMessage
    {
        public PrintGiftInvoiceRequest()
        {
            InvoiceId = 0;
            // IncludeAll starts false, and LineIdsIncluded starts as an empty array from the
            // collection expression.
            IncludeAll = false;
            LineIdsIncluded = [];
        }

        public int InvoiceId { get; set; }

        public bool IncludeAll { get; set; }

        public int[] LineIdsIncluded { get; set; }
    }

    [TypeScriptMessage]
    public class PrintGiftTicketResponse : AbstractMessage
    {
    }   
}
