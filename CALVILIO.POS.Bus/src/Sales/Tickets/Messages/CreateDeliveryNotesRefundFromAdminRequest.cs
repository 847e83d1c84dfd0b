/*
 * Request that lists delivery notes by integer id with an InvoiceParamsFromAdminDTO. It has the
 * same shape as the admin invoice request, and both members start non-null.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateDeliveryNotesRefundFromAdminRequest : AbstractMessage
    {
        public CreateDeliveryNotesRefundFromAdminRequest()
        {
            // A zero-length array, so a request with no ids set holds an empty list rather than
            // null.
            this.DeliveryNoteIds = new int[0];
            this.Params = new InvoiceParamsFromAdminDTO();
        }

        public InvoiceParamsFromAdminDTO Params { get; set; }

        public int[] DeliveryNoteIds { get; set; }
    }
}
