/*
 * Payment reply body: the POIMessage header and a TransactionResponse carrying the result, the IDs
 * and the receipt items.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class PaymentSaleToPOIResponse : POIMessage
{
    public TransactionResponse PaymentResponse;

    public PaymentSaleToPOIResponse()
    {
        PaymentResponse = new TransactionResponse();
    }
}
