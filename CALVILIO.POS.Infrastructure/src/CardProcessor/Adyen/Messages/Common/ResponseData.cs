/*
 * Result block of a terminal reply: Result, ErrorCondition and AdditionalResponse as raw strings,
 * each starting empty.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

public class ResponseData
{
    public string AdditionalResponse;
    public string ErrorCondition;
    public string Result;

    public ResponseData()
    {
        AdditionalResponse = "";
        ErrorCondition = "";
        Result = "";
    }
}
