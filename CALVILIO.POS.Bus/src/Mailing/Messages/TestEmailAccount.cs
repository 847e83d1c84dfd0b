/*
 * The request carries the account settings to test inside Data and has IsBlocking set on its
 * attribute; the response returns a Result string.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class TestEmailAccountRequest : AbstractMessage
{
    public TestEmailAccountRequest()
    {
        // Starts as a new account DTO, so Data is never null on a new request.
        Data = new EmailAccountForEditionDTO();
    }
    
    /// <summary>
    /// Gets or sets the value of Data.
    /// </summary>
    public EmailAccountForEditionDTO Data { get; set; }

}

[TypeScriptMessage]
public class TestEmailAccountResponse : AbstractMessage
{
    public TestEmailAccountResponse()
    {
        // Starts as an empty string until the handler fills it in.
        Result = "";
    }
    
    public string Result { get; set; }
}
