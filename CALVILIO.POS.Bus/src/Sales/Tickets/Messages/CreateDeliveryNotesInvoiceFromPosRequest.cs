/*
 * Request listing delivery notes by integer id with an InvoiceParamsFromPosDTO. The constructor
 * sets both, so a fresh request has an empty id array and an empty params object.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;
    
    [TypeScriptMessage]
    public class CreateDeliveryNotesInvoiceFromPosRequest : AbstractMessage
    {
        public CreateDeliveryNotesInvoiceFromPosRequest()
        {
            // Zero-length default; an unfilled request therefore names no delivery notes instead
            // of holding null.
            this.DeliveryNoteIds = new int[0];
            this.Params = new InvoiceParamsFromPosDTO();
        }

        public InvoiceParamsFromPosDTO Params { get; set; }

        public int[] DeliveryNoteIds { get; set; }
    }
}
