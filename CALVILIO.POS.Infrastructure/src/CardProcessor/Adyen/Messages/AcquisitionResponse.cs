/*
 * Card-acquisition reply envelope built on PaymentResponse, with a SaleToPOIResponse holding the
 * acquisition body.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class AcquisitionResponse : PaymentResponse
{
    public AcquisitionSaleToPOIResponse SaleToPOIResponse;

    public AcquisitionResponse()
    {
        SaleToPOIResponse = new AcquisitionSaleToPOIResponse();
    }
}
