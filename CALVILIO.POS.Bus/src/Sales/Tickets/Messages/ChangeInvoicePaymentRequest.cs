/*
 * Request to change the payments of an existing invoice. It names the invoice and carries the same
 * invoice options used when closing a ticket.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class ChangeInvoicePaymentRequest : AbstractMessage
    {
        public ChangeInvoicePaymentRequest()
        {
            InvoiceId = 0;
            Params = new CreateInvoiceParamsDTO();
        }

        [ProtoMember(1)]
        public int InvoiceId { get; set; }

        [ProtoMember(2)]
        public CreateInvoiceParamsDTO Params { get; set; }
    }
};
