/*
 * Reply to SaveEmailAccountRequest, typed on EmailAccountForEditionDTO through SaveResponse; it
 * adds no members of its own.
 */
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage]
    public class SaveEmailAccountResponse : SaveResponse<EmailAccountForEditionDTO>
    {
        public SaveEmailAccountResponse()
        {
        }
    }
}
