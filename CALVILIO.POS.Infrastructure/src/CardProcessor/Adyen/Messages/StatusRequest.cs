/*
 * Envelope for a transaction-status request, whose body AdyenMessageFactory.Status builds.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class StatusRequest
{
    public StatusSaleToPOIRequest SaleToPOIRequest;

    public StatusRequest()
    {
        SaleToPOIRequest = new StatusSaleToPOIRequest();
    }
}
