/*
 * Bus reply to reopening a delivery note. It returns the ticket, which starts as an empty
 * TicketDTO rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class ReopenDeliveryNoteResponse : AbstractMessage
    {
        public ReopenDeliveryNoteResponse()
        {
            Ticket = new TicketDTO();
        }

        [ProtoMember(1)]
        public TicketDTO Ticket { get; set; }
    }
}
