/*
 * Request to reopen the invoice with InvoiceId from a given point of sale and user.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class ReopenInvoiceRequest : AbstractMessage
    {
        public ReopenInvoiceRequest()
        {
            InvoiceId = 0;
            PosId = 0;
            UserId = 0;
            // Training mode stays off unless the sender sets it, since the constructor starts it
            // at false.
            IsTrainingMode = false;
        }

        [ProtoMember(1)]
        public int InvoiceId { get; set; }

        [ProtoMember(2)]
        public int PosId { get; set; }

        [ProtoMember(3)]
        public int UserId { get; set; }

        [ProtoMember(4)]
        public bool IsTrainingMode { get; set; }
    }
};
