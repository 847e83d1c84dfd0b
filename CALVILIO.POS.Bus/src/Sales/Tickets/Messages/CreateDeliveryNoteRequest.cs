/*
 * Bus request to turn a ticket into a delivery note. It carries the point of sale, the user, a
 * reason text, payments, a prepay amount, and flags for printing and training mode.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class CreateDeliveryNoteRequest : AbstractMessage
    {
        public CreateDeliveryNoteRequest()
        {
            PosId = 0;
            TicketId = 0;
            UserId = 0;
            Reason = "";
            ShouldPrint = false;
            IsTrainingMode = false;
        }

        [ProtoMember(1)]
        public int TicketId { get; set; }

        [ProtoMember(2)]
        public int PosId { get; set; }

        [ProtoMember(3)]
        public int UserId { get; set; }

        [ProtoMember(4)]
        public string Reason { get; set; }

        [ProtoMember(5)]
        public bool ShouldPrint { get; set; }

        /// <summary>
        /// Payments and PrepayAmount are the only members the constructor leaves alone. Payments
        /// therefore stays null until a caller or the deserializer assigns it.
        /// </summary>
        [ProtoMember(6)]
        public PaymentDTO[] Payments { get; set; }

        [ProtoMember(7)]
        public decimal PrepayAmount { get; set; }

        /// <summary>
        /// Defaults to false.
        /// </summary>
        [ProtoMember(8)]
        public bool IsTrainingMode { get; set; }
    }
}
