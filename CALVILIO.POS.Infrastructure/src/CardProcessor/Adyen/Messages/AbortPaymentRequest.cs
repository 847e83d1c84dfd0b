/*
 * Envelope for a payment abort; AdyenMessageFactory.Abort replaces the pre-built body with its
 * own.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class AbortPaymentRequest
{
    public AbortSaleToPOIRequest SaleToPOIRequest;

    public AbortPaymentRequest()
    {
        SaleToPOIRequest = new AbortSaleToPOIRequest();
    }
}
