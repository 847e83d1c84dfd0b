/*
 * Bus reply to a delivery-note creation, carrying the created sale. Sale starts as an empty
 * SaleDTO rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class CreateDeliveryNoteResponse : AbstractMessage
    {
        public CreateDeliveryNoteResponse()
        {
            Sale = new SaleDTO();
        }

        [ProtoMember(1)]
        public SaleDTO Sale { get; set; }
    }
}
