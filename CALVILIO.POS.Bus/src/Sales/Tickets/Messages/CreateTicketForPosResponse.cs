/*
 * Reply carrying the newly created ticket, which starts as an empty DTO rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class CreateTicketForPosResponse : AbstractMessage
    {
        public CreateTicketForPosResponse()
        {
            Ticket = new TicketDTO();
        }

        [ProtoMember(1)]
        public TicketDTO Ticket { get; set; }
    }
};
