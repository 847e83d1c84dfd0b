/*
 * Request, marked IsBlocking, to validate an emailing; the overridden Data starts as an empty
 * EmailingForEditionDTO holding the values to check.
 */
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class ValidateEmailingRequest : ValidateRequest<EmailingForEditionDTO>
    {
        public ValidateEmailingRequest()
        {
            Data = new EmailingForEditionDTO();
        }

        public override EmailingForEditionDTO Data { get; set; }
    }
}
