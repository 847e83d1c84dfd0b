/*
 * Reply to reopening an invoice, carrying the resulting ticket as a non-null DTO by default.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class ReopenInvoiceResponse : AbstractMessage
    {
        public ReopenInvoiceResponse()
        {
            Ticket = new TicketDTO();
        }

        [ProtoMember(1)]
        public TicketDTO Ticket { get; set; }

    }
};
