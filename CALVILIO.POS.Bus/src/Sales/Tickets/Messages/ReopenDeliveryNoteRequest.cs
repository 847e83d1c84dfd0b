/*
 * Bus request to reopen a delivery note by id. It carries the point of sale and user making the
 * request and a training-mode flag. All members start at zero or false.
 */
using CALVILIO.POS.Bus.Common.Messages;

using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class ReopenDeliveryNoteRequest : AbstractMessage
    {
        public ReopenDeliveryNoteRequest()
        {
            DeliveryNoteId = 0;
            PosId = 0;
            UserId = 0;
            IsTrainingMode = false;
        }

        [ProtoMember(1)]
        public int DeliveryNoteId { get; set; }

        [ProtoMember(2)]
        public int PosId { get; set; }

        [ProtoMember(3)]
        public int UserId { get; set; }

        [ProtoMember(4)]
        public bool IsTrainingMode { get; set; }
    }
}
