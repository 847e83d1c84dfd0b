/*
 * Flattens a tip payment into its DTO. The payment method becomes separate id and name fields, and
 * the card transaction's id, XML details and type are copied into a new nested transaction object.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class TipPaymentToTipPaymentDTOMapper : IMapper<TipPayment, TipPaymentDTO> {

    public TipPaymentDTO Map(TipPayment source) {
        return new() {
            MethodId = source.Method.Id,
            MethodName = source.Method.Name,
            Amount = source.Amount,
            CardTransaction = new() {
                TransactionId = source.CardTransaction.TransactionId,
                XmlDetails = source.CardTransaction.XmlDetails,
                TransactionType = source.CardTransaction.TransactionType
            }
        };
    }
}
