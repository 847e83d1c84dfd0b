/*
 * Request to close the ticket with TicketId using the given invoice options. The options start as
 * a default object rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class CloseTicketRequest : AbstractMessage
    {
        public CloseTicketRequest()
        {
            Params = new CreateInvoiceParamsDTO();
            TicketId = 0;
        }

        [ProtoMember(1)]
        public CreateInvoiceParamsDTO Params { get; set; }

        [ProtoMember(2)]
        public int TicketId { get; set; }
    }
};
