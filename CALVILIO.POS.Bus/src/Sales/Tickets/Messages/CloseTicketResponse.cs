/*
 * Reply to closing a ticket, carrying the resulting sale as a non-null DTO by default.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class CloseTicketResponse : AbstractMessage
    {
        public CloseTicketResponse()
        {
            Sale = new SaleDTO();
        }

        [ProtoMember(1)]
        public SaleDTO Sale { get; set; }
    }
};
