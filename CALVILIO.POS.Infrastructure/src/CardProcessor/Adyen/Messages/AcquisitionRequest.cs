/*
 * Envelope for a card-acquisition request, holding the body that AdyenMessageFactory.Acquisition
 * fills.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class AcquisitionRequest
{
    public CardAcquisitionSaleToPOIRequest SaleToPOIRequest;

    public AcquisitionRequest()
    {
        SaleToPOIRequest = new CardAcquisitionSaleToPOIRequest();
    }
}
