/*
 * Request that lists delivery notes by integer id together with an InvoiceParamsFromAdminDTO. Both
 * members are created in the constructor, so neither is null on a new instance.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateDeliveryNotesInvoiceFromAdminRequest : AbstractMessage
    {
        public CreateDeliveryNotesInvoiceFromAdminRequest()
        {
            // Starts as a zero-length array rather than null, so code looping over DeliveryNoteIds
            // sees no items by default.
            this.DeliveryNoteIds = new int[0];
            this.Params = new InvoiceParamsFromAdminDTO();
        }

        public InvoiceParamsFromAdminDTO Params { get; set; }

        public int[] DeliveryNoteIds { get; set; }
    }
}
