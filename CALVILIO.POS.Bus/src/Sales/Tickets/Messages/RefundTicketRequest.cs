/*
 * Bus request to refund a ticket identified by TicketId, with invoice creation parameters. Params
 * starts as an empty object rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class RefundTicketRequest : AbstractMessage
    {
        public RefundTicketRequest()
        {
            TicketId = 0;
            Params = new CreateInvoiceParamsDTO();
        }

        [ProtoMember(1)]
        public int TicketId { get; set; }

        [ProtoMember(2)]
        public CreateInvoiceParamsDTO Params { get; set; }
    }
}
