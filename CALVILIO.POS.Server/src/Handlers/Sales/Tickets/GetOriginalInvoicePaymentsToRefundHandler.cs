/*
 * Returns the payments of an invoice that may still be refunded. Handle loads the invoice by the
 * requested id and passes its prepayments through GetUnreconciledPayments, which drops prepayments
 * cancelled by an opposite prepayment of equal size. The closing payments are appended unfiltered,
 * and each payment is mapped to a DTO for the response.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using System.Collections.Generic;
    using System.Linq;

    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Domain.Documents;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Mappers;

    public class GetOriginalInvoicePaymentsToRefundHandler : AbstractMessageHandler<GetOriginalInvoicePaymentsToRefundRequest>
    {
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IMapper<DocumentPayment, PaymentDTO> mapper;

        public GetOriginalInvoicePaymentsToRefundHandler(IInvoiceRepository invoiceRepository, IMapper<DocumentPayment, PaymentDTO> mapper)
        {
            this.invoiceRepository = invoiceRepository;
            this.mapper = mapper;
        }

        public override CALVILIO.POS.Bus.Common.Messages.AbstractMessage Handle(GetOriginalInvoicePaymentsToRefundRequest message)
        {
            var invoice = this.invoiceRepository.FindById(message.InvoiceId);
            // Only prepayments are filtered; closing payments are always kept, after the remaining
            // prepayments.
            var payments = GetUnreconciledPayments(invoice.Prepayments.ToArray()).Concat(invoice.ClosingPayments);

            return new GetOriginalInvoicePaymentsToRefundResponse
                       {
                           Payments = payments.Select(this.mapper.Map).ToArray()
            };
        }

        /// <summary>
        /// Keeps the input order and drops matched pairs. Example: cash +50, cash −50, cash +50
        /// returns only the second +50.
        /// </summary>
        public static DocumentPayment[] GetUnreconciledPayments(DocumentPayment[] payments)
        {
            var paymentList = new List<DocumentPayment>(payments);
            // Payments only cancel each other within the same method name.
            var groupByPayment = payments.GroupBy(p => p.Method.Name);

            foreach (var group in groupByPayment)
            {
                // The net amount (paid minus change) decides the sign; a payment netting exactly
                // zero is in neither list and is always kept.
                var positives = new List<DocumentPayment>(group.Where(p => (p.PaidAmount - p.ChangeAmount) > 0));
                var negatives = new List<DocumentPayment>(group.Where(p => (p.PaidAmount - p.ChangeAmount) < 0));

                foreach (var positive in positives)
                {
                    // Takes the first unused negative whose absolute net equals this positive's
                    // net.
                    var negative = negatives.FirstOrDefault(
                        x => System.Math.Abs(x.PaidAmount - x.ChangeAmount) == positive.PaidAmount - positive.ChangeAmount);
                    if (negative != null)
                    {
                        paymentList.Remove(positive);
                        paymentList.Remove(negative);
                        // Removing the used negative ensures one refund cancels at most one
                        // positive payment.
                        negatives.Remove(negative);
                    }
                }
            }

            return paymentList.ToArray();
        }
    }
}
