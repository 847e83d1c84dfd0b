/*
 * Envelope whose SaleToPOIResponse holds the enable-service reply to an abort-acquisition request,
 * created empty in the constructor.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class AbortAcquisitionResponse
{
    public AbortAcquisitionSaleToPOIResponse SaleToPOIResponse;

    public AbortAcquisitionResponse()
    {
        SaleToPOIResponse = new AbortAcquisitionSaleToPOIResponse();
    }
}
