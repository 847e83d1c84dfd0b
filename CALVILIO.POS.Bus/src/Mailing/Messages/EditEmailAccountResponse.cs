/*
 * Reply to EditEmailAccountRequest; its constructor fills the overridden Data with an empty
 * EmailAccountForEditionDTO, so Data is non-null on a fresh response.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage]
    public class EditEmailAccountResponse : EditResponse<EmailAccountForEditionDTO>
    {
        public EditEmailAccountResponse() : base()
        {
            Data = new EmailAccountForEditionDTO();
        }

        public override EmailAccountForEditionDTO Data { get; set; }
    }
}
