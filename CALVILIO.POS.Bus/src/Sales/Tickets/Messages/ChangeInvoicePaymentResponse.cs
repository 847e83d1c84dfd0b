/*
 * Reply to a payment change, carrying the resulting sale. Sale starts as an empty DTO rather than
 * null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class ChangeInvoicePaymentResponse : AbstractMessage
    {
        public ChangeInvoicePaymentResponse()
        {
            Sale = new SaleDTO();
        }

        [ProtoMember(1)]
        public SaleDTO Sale { get; set; }
    }
};
