/*
 * Shapes for additional-response content: message, refusal reason, PSP reference, transaction date
 * and time, and a card alias that appears both at the top level and inside additionalData. The
 * strings start empty and additionalData is created in the constructor.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

public class AdditionalResponse
{
    public string message;
    public string refusalReason;
    public string pspReference;
    public string txdate;
    public string txtime;
    public string alias;
    public AdditionalData additionalData;

    public AdditionalResponse()
    {
        message = "";
        refusalReason = "";
        pspReference = "";
        txdate = "";
        txtime = "";
        alias = "";
        additionalData = new AdditionalData();
    }
}

public class AdditionalData
{
    public string alias;

    public AdditionalData()
    {
        alias = string.Empty;
    }
}
