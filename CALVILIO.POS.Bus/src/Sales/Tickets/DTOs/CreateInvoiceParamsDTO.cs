/*
 * Options carried by both the close-ticket and the change-invoice-payment requests: point of sale,
 * user, payments, printing choices, invoice document type, an optional related invoice id, cash
 * drawer opening and training mode.
 */
using ProtoBuf;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    [ProtoContract]
    public class CreateInvoiceParamsDTO
    {
        public CreateInvoiceParamsDTO()
        {
            PosId = 0;
            UserId = 0;
            Payments = new PaymentDTO[0];
            PrintTicket = false;
            InvoiceType = DocumentType.BasicInvoice;
            RelatedInvoiceId =null;
            PrintGiftTicket = false;
            // OpenCashDrawer is the only option that defaults to true.
            OpenCashDrawer = true;
            IsTrainingMode = false;
        }

        [ProtoMember(1)]
        public int PosId { get; set; }

        [ProtoMember(2)]
        public int UserId { get; set; }

        [ProtoMember(3)]
        public PaymentDTO[] Payments { get; set; }

        [ProtoMember(4)]
        public bool PrintTicket { get; set; }

        [ProtoMember(5)]
        public DocumentType InvoiceType { get; set; }

        [ProtoMember(6)]
        public int? RelatedInvoiceId { get; set; }

        [ProtoMember(7)]
        public bool PrintGiftTicket { get; set; }

        /// <summary>
        /// IsRequired makes protobuf-net write this value even when it is false. Without it, a
        /// false would be skipped as a default, and the receiver's constructor would turn it back
        /// into true.
        /// </summary>
        [ProtoMember(8, IsRequired = true)]
        public bool OpenCashDrawer { get; set; }

        [ProtoMember(9)]
        public bool IsTrainingMode { get; set; }
    }
};
