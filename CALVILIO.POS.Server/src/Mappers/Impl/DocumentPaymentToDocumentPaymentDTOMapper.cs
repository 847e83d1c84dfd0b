/*
 * Projects a recorded document payment into a display DTO carrying the payment method's name and
 * cash flag, a net amount, and a flag for whether a card transaction id is present.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class DocumentPaymentToDocumentPaymentDTOMapper : IMapper<DocumentPayment, DocumentPaymentDTO>
    {
        public DocumentPaymentDTO Map(DocumentPayment source)
        {
            // Amount is paid minus change, for example 50 paid with 8 change gives 42; the change
            // is still reported in its own field.
            return new DocumentPaymentDTO
                   {
                       Id           = source.Id,
                       Date         = source.Date,
                       ExtraInformation = source.ExtraInformation,
                       Method       = source.Method.Name,
                       Amount       = source.PaidAmount - source.ChangeAmount,
                       ChangeAmount = source.ChangeAmount,
                       TipAmount    = source.TipAmount,
                       IsCash       = source.Method.IsCash,
                       HasCardTransaction = !string.IsNullOrEmpty(source.CardTransaction.TransactionId)
                   };
        }
    }
}
