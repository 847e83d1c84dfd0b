/*
 * Request, marked IsBlocking, to validate an email account; the overridden Data starts as an empty
 * EmailAccountForEditionDTO holding the values to check.
 */
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class ValidateEmailAccountRequest : ValidateRequest<EmailAccountForEditionDTO>
    {
        public ValidateEmailAccountRequest()
        {
            Data = new EmailAccountForEditionDTO();
        }

        public override EmailAccountForEditionDTO Data { get; set; }
    }
}
