/*
 * Parameters for closing a refund on a ticket: the ticket, point of sale and user, the payments, a
 * cash discount and a discount percentage, the number of the refunded ticket, and the buyer
 * customer.
 */
using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    [ProtoContract]
    public class CloseRefundParamsDTO
    {
        public CloseRefundParamsDTO()
        {
            TicketId = 0;
            PosId = 0;
            UserId = 0;
            Payments = new PaymentDTO[0];
            CashDiscount = 0;
            DiscountPercentage = 0;
            // Null means no refunded ticket number is given. Protobuf-net leaves a null nullable
            // field off the wire, so the receiver's constructor keeps it null.
            RefundOfTicketNumber = null;
            // Customer starts as an empty DTO rather than null.
            Customer = new BuyerCustomerDTO();
        }

        [ProtoMember(1)]
        public int TicketId { get; set; }

        [ProtoMember(2)]
        public int PosId { get; set; }

        [ProtoMember(3)]
        public int UserId { get; set; }

        [ProtoMember(4)]
        public PaymentDTO[] Payments { get; set; }

        [ProtoMember(5)]
        public decimal CashDiscount { get; set; }

        [ProtoMember(6)]
        public decimal DiscountPercentage { get; set; }

        [ProtoMember(7)]
        public int? RefundOfTicketNumber { get; set; }

        [ProtoMember(8)]
        public BuyerCustomerDTO Customer { get; set; }
    }
};
