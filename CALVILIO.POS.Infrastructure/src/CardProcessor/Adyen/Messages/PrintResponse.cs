/*
 * Shapes of a print reply: a header, the document qualifier and a result block with Result,
 * ErrorCondition and AdditionalResponse. PrintResponseData.Response and
 * PrintResponseResult.AdditionalResponse are not set by any constructor, so both start null.
 * PrintAdditionalResponse holds a single message string.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class PrintResponse
{
    public PrintSaleToPOIResponse SaleToPOIResponse;

    public PrintResponse()
    {
        SaleToPOIResponse = new PrintSaleToPOIResponse();
    }
}

public class PrintSaleToPOIResponse
{
    public MessageHeader MessageHeader;
    public PrintResponseData PrintResponse;

    public PrintSaleToPOIResponse()
    {
        MessageHeader = new MessageHeader();
        PrintResponse = new PrintResponseData();
    }
}

public class PrintResponseData
{
    public string DocumentQualifier;
    public PrintResponseResult Response;

    public PrintResponseData()
    {
        DocumentQualifier = "";
    }
}

public class PrintResponseResult
{
    public string ErrorCondition { get; set; }
    public string Result;
    public string AdditionalResponse { get; set; }

    public PrintResponseResult()
    {
        Result = "";
        ErrorCondition = "";
    }
}

public class PrintAdditionalResponse
{
    public string message;

    public PrintAdditionalResponse()
    {
        message = "";
    }
}
