/*
 * Request, marked IsBlocking, to save an emailing; the overridden Data starts as an empty
 * EmailingForEditionDTO for the sender to fill.
 */
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class SaveEmailingRequest : SaveRequest<EmailingForEditionDTO>
    {
        public SaveEmailingRequest()
        {
            Data = new EmailingForEditionDTO();
        }

        public override EmailingForEditionDTO Data { get; set; }
    }
}
