/*
 * Reply carrying the ticket found by series and number. Ticket starts as an empty DTO rather than
 * null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [ProtoContract]
    public class GetTicketBySerialNumberResponse : AbstractMessage
    {
        public GetTicketBySerialNumberResponse()
        {
            Ticket = new TicketDTO();
        }

        [ProtoMember(1)]
        public TicketDTO Ticket { get; set; }

    }
};
