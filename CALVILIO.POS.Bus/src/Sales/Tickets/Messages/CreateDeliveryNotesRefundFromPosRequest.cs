/*
 * Request that lists delivery notes by integer id with an InvoiceParamsFromPosDTO. The constructor
 * sets an empty array and an empty params object.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateDeliveryNotesRefundFromPosRequest : AbstractMessage
    {
        public CreateDeliveryNotesRefundFromPosRequest()
        {
            // Default of zero ids rather than null; a sender adds the delivery notes it wants.
            this.DeliveryNoteIds = new int[0];
            this.Params = new InvoiceParamsFromPosDTO();
        }

        public InvoiceParamsFromPosDTO Params { get; set; }

        public int[] DeliveryNoteIds { get; set; }
    }
}
