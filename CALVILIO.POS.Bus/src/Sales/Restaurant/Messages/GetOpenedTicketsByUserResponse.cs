/*
 * Reply listing summaries of a user's open tickets. The array starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [ProtoContract]
    public class GetOpenedTicketsByUserResponse : AbstractMessage
    {
        public GetOpenedTicketsByUserResponse()
        {
            Tickets = new TicketSummaryDTO[0];
        }

        [ProtoMember(1)]
        public TicketSummaryDTO[] Tickets { get; set; }
    }
};
