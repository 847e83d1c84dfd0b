/*
 * Request pairing a DocumentType with an array of POS ids. DocumentType defaults to
 * StandardInvoice, while CanEmitDocumentFromWebAdminRequest defaults to BasicInvoice; PosIds
 * starts empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CanCancelDocumentFromWebAdminRequest : AbstractMessage
    {
        public CanCancelDocumentFromWebAdminRequest()
        {
            this.DocumentType = DocumentType.StandardInvoice;
            this.PosIds = new int[0];
        }
        public DocumentType DocumentType { get; set; }
        public int[] PosIds { get; set; }
    }
}
