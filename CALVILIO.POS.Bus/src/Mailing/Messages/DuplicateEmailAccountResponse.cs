/*
 * Reply to DuplicateEmailAccountRequest; the constructor fills the overridden Data with an empty
 * EmailAccountForEditionDTO, so a fresh response never holds null Data.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage]
    public class DuplicateEmailAccountResponse : DuplicateResponse<EmailAccountForEditionDTO>
    {
        public DuplicateEmailAccountResponse() : base()
        {
            Data = new EmailAccountForEditionDTO();
        }

        public override EmailAccountForEditionDTO Data { get; set; }
    }
}
