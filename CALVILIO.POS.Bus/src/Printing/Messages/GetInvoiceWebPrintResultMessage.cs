/*
 * Request and response pair for the web print result of an invoice. The request carries the
 * invoice id plus Filename and ContentReplacement strings, both starting empty. The response
 * starts with a new WebPrintResultDTO, so Result is not null until replaced.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetInvoiceWebPrintResultRequest : AbstractMessage
    {
        public GetInvoiceWebPrintResultRequest()
        {
            InvoiceId = 0;
            Filename = string.Empty;
            ContentReplacement = string.Empty;
        }

        public int InvoiceId { get; set; }

        public string Filename { get; set; }

        public string ContentReplacement { get; set; }
    }

    [TypeScriptMessage]
    public class GetInvoiceWebPrintResultResponse : AbstractMessage
    {
        public GetInvoiceWebPrintResultResponse()
        {
            Result = new WebPrintResultDTO();
        }

        public WebPrintResultDTO Result { get; set; }
    }
}
