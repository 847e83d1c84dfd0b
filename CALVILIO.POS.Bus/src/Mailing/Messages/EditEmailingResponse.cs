/*
 * Reply to EditEmailingRequest; its constructor fills the overridden Data with an empty
 * EmailingForEditionDTO, so Data is non-null on a fresh response.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage]
    public class EditEmailingResponse : EditResponse<EmailingForEditionDTO>
    {
        public EditEmailingResponse() : base()
        {
            Data = new EmailingForEditionDTO();
        }

        public override EmailingForEditionDTO Data { get; set; }
    }
}
