/*
 * Envelope for sale and refund requests, whose body AdyenMessageFactory.Sale builds.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class PaymentRequest
{
    public PaymentSaleToPOIRequest SaleToPOIRequest;

    public PaymentRequest()
    {
        SaleToPOIRequest = new PaymentSaleToPOIRequest();
    }
}
