/*
 * Request message naming a delivery note by id, which defaults to 0. It also carries a
 * ReopenDeliveryNoteParamsFromPosDTO that starts as a default instance rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class ReopenDeliveryNoteFromPosRequest : AbstractMessage
    {
        public ReopenDeliveryNoteFromPosRequest()
        {
            DeliveryNoteId = 0;
            Params = new ReopenDeliveryNoteParamsFromPosDTO();
        }

        public int DeliveryNoteId { get; set; }
        public ReopenDeliveryNoteParamsFromPosDTO Params { get; set; }
    }
}
