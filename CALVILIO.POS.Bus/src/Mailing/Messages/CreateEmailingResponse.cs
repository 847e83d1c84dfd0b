/*
 * Reply to CreateEmailingRequest; the constructor sets the overridden Data to an empty
 * EmailingForEditionDTO, so a fresh response never carries null Data.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage]
    public class CreateEmailingResponse : CreateResponse<EmailingForEditionDTO>
    {
        public CreateEmailingResponse() : base()
        {
            Data = new EmailingForEditionDTO();
        }

        public override EmailingForEditionDTO Data { get; set; }
    }
}
