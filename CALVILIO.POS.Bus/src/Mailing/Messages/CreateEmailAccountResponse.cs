/*
 * Reply to CreateEmailAccountRequest; the constructor fills the overridden Data with an empty
 * EmailAccountForEditionDTO, so Data is never null on a fresh response.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage]
    public class CreateEmailAccountResponse : CreateResponse<EmailAccountForEditionDTO>
    {
        public CreateEmailAccountResponse() : base()
        {
            Data = new EmailAccountForEditionDTO();
        }

        public override EmailAccountForEditionDTO Data { get; set; }
    }
}
