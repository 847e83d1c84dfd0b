/*
 * Envelope for print requests; PrintText and PrintImage build its body with their own header.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class PrintRequest
{
    public PrintSaleToPOIRequest SaleToPOIRequest;

    public PrintRequest()
    {
        SaleToPOIRequest = new PrintSaleToPOIRequest();
    }
}
