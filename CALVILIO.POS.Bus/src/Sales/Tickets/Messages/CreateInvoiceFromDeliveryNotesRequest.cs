/*
 * Bus request to build one invoice from several delivery notes, given by id, together with invoice
 * creation parameters.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class CreateInvoiceFromDeliveryNotesRequest : AbstractMessage
    {
        public CreateInvoiceFromDeliveryNotesRequest()
        {
            // Starts as an empty array, so a new instance lists no notes instead of holding null.
            DeliveryNoteIds = new int[0];
            Params = new CreateInvoiceParamsDTO();
        }

        [ProtoMember(1)]
        public CreateInvoiceParamsDTO Params { get; set; }

        [ProtoMember(2)]
        public int[] DeliveryNoteIds { get; set; }
    }
}
