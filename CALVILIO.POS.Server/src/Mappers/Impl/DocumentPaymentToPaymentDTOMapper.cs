/*
 * Rebuilds an editable payment DTO from a stored document payment. The payment method is reloaded
 * through the repository, so the method's name and flags come from that lookup rather than from
 * the payment's own method reference. Card transaction details are copied into a new DTO.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class DocumentPaymentToPaymentDTOMapper : IMapper<DocumentPayment, PaymentDTO>
    {
        private readonly IPaymentMethodRepository repository;

        public DocumentPaymentToPaymentDTOMapper(IPaymentMethodRepository repository)
        {
            this.repository = repository;
        }


        public PaymentDTO Map(DocumentPayment source)
        {
            // The method is fetched by the payment's method id, and every method flag below reads
            // from this fetched object. Amount is paid minus change; for example, 20 paid with 5
            // change gives 15.
            var method = repository.FindById(source.Method.Id);

            return new PaymentDTO
            {
                AllowExtraInformation = method.AllowExtraInformation,
                AllowOverPaid = method.AllowOverPaid,
                Amount = source.PaidAmount - source.ChangeAmount,
                CardTransaction = new CardTransactionDTO
                {
                    TransactionId = source.CardTransaction.TransactionId,
                    TransactionType = source.CardTransaction.TransactionType,
                    XmlDetails = source.CardTransaction.XmlDetails
                },
                ExtraInformation = source.ExtraInformation,
                GiveChange = method.GiveChange,
                IsCash = method.IsCash,
                MethodId = method.Id,
                MethodName = method.Name,
                RegisterTip = method.RegisterTip,
                TipAmount = source.TipAmount,
                UseCardProcessor = source.UseCardProcessor,
                IsRefundVoucher = method.IsRefundVoucher
            };
        }
    }
}
