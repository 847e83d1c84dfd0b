/*
 * Request and response pair for the print options of one document type. The response always starts
 * with a new PrintDocumentOptionsDTO, so Options is not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetPrintDocumentOptionsRequest : AbstractMessage
    {
        public GetPrintDocumentOptionsRequest()
        {
            // DeliveryNote is the default, so a request sent without setting DocumentType carries
            // the delivery note type.
            DocumentType = DocumentType.DeliveryNote;
        }

        public DocumentType DocumentType { get; set; }
    }

    [TypeScriptMessage]
    public class GetPrintInvoiceOptionsResponse : AbstractMessage
    {
        public GetPrintInvoiceOptionsResponse()
        {
            Options = new PrintDocumentOptionsDTO();
        }

        public PrintDocumentOptionsDTO Options { get; set; }
    }
}
