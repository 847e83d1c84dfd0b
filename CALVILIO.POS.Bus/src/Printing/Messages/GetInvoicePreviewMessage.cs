/*
 * Defines three request and response pairs for invoice previews: one by invoice id, one by ticket
 * global id, and a web variant by invoice id. Each request carries one identifier. Each response
 * carries either an array of PrintPreviewDTO or a single preview, created in the constructor so
 * none starts null. The ticket global id response also returns the invoice id, two flags and a
 * reason string.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetInvoicePreviewRequest : AbstractMessage
    {
        public GetInvoicePreviewRequest()
        {
            InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }

    [TypeScriptMessage]
    public class GetInvoicePreviewResponse : AbstractMessage
    {
        public GetInvoicePreviewResponse()
        {
            // new PrintPreviewDTO[0] allocates a fresh zero-length array, so callers can test
            // Length without first checking for null.
            Previews = new PrintPreviewDTO[0];
        }

        public PrintPreviewDTO[] Previews { get; set; }
    }

    [TypeScriptMessage]
    public class GetInvoicePreviewByTicketGlobalIdRequest : AbstractMessage
    {
        public GetInvoicePreviewByTicketGlobalIdRequest()
        {            
            TicketGlobalId = string.Empty;
        }       

        public string TicketGlobalId { get; set; }
    }

    [TypeScriptMessage]
    public class GetInvoicePreviewByTicketGlobalIdResponse : AbstractMessage
    {
        public GetInvoicePreviewByTicketGlobalIdResponse()
        {
            // These are the defaults before a handler fills the response: id 0, both flags false
            // and an empty Reason.
            Preview = new PrintPreviewDTO();
            InvoiceId = 0;
            CanBeConvertedToStandard = false;
            Reason = string.Empty;
            CanBeSentByEmail = false;
        }
        public PrintPreviewDTO Preview { get; set; }
        public int InvoiceId { get; set; }
        public bool CanBeConvertedToStandard { get; set; }
        public string Reason { get; set; }
        public bool CanBeSentByEmail { get; set; }
    }

    [TypeScriptMessage]
    public class GetInvoicePreviewFromWebRequest : AbstractMessage
    {
        public GetInvoicePreviewFromWebRequest()
        {
            InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }

    [TypeScriptMessage]
    public class GetInvoicePreviewFromWebResponse : AbstractMessage
    {
        public GetInvoicePreviewFromWebResponse()
        {
            Previews = new PrintPreviewDTO[0];
        }

        public PrintPreviewDTO[] Previews { get; set; }
    }

}
