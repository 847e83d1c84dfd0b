/*
 * Request to switch the ticket TicketId, on the point of sale PosId, to the price list
 * PriceListId. All three start at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class ChangePriceListRequest : AbstractMessage
    {
        public ChangePriceListRequest()
        {
            PriceListId = 0;
            TicketId = 0;
            PosId = 0;
        }

        [ProtoMember(1)]
        public int PriceListId { get; set; }

        [ProtoMember(2)]
        public int TicketId { get; set; }

        [ProtoMember(3)]
        public int PosId { get; set; }
    }
};
