/*
 * Request pairing a DocumentType with POS ids, mirroring the cancel check's request. Here
 * DocumentType defaults to BasicInvoice instead of StandardInvoice, and PosIds starts as an empty
 * array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Documents;
using System.Net.Http;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CanEmitDocumentFromWebAdminRequest : AbstractMessage
    {
        public CanEmitDocumentFromWebAdminRequest()
        {
            this.DocumentType = DocumentType.BasicInvoice;
            this.PosIds = new int[0];
        }
        public DocumentType DocumentType { get; set; }
        public int[] PosIds { get; set; }
    }
}
