/*
 * Bus reply to a ticket refund, carrying the resulting sale. Sale starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class RefundTicketResponse : AbstractMessage
    {
        public RefundTicketResponse()
        {
            Sale = new SaleDTO();
        }

        [ProtoMember(1)]
        public SaleDTO Sale { get; set; }
    }
}
