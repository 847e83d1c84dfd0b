/*
 * Envelope for an abort-acquisition request whose SaleToPOIRequest body is created in the
 * constructor.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class AbortAcquisitionRequest
{
    public AbortAcquisitionSaleToPOIRequest SaleToPOIRequest;

    public AbortAcquisitionRequest()
    {
        SaleToPOIRequest = new AbortAcquisitionSaleToPOIRequest();
    }
}
