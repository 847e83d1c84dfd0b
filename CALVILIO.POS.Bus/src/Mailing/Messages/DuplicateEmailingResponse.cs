/*
 * Reply to DuplicateEmailingRequest; the constructor sets the overridden Data to an empty
 * EmailingForEditionDTO, so Data is never null on a fresh response.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage]
    public class DuplicateEmailingResponse : DuplicateResponse<EmailingForEditionDTO>
    {
        public DuplicateEmailingResponse() : base()
        {
            Data = new EmailingForEditionDTO();
        }

        public override EmailingForEditionDTO Data { get; set; }
    }
}
