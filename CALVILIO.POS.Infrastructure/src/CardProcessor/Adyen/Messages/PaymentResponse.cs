/*
 * Envelope for a payment reply holding a TransactionResponse; AcquisitionResponse builds on it.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class PaymentResponse
{
    public PaymentSaleToPOIResponse SaleToPOIResponse;

    public PaymentResponse()
    {
        SaleToPOIResponse = new PaymentSaleToPOIResponse();
    }
}
