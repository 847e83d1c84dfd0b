/*
 * Request, marked IsBlocking, to save an email account; the overridden Data starts as an empty
 * EmailAccountForEditionDTO that the sender fills with the account's fields.
 */
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class SaveEmailAccountRequest : SaveRequest<EmailAccountForEditionDTO>
    {
        public SaveEmailAccountRequest()
        {
            Data = new EmailAccountForEditionDTO();
        }

        public override EmailAccountForEditionDTO Data { get; set; }
    }
}
