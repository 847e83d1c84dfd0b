/*
 * Reply to DeleteEmailAccountRequest, typed on EmailAccountInListDTO through DeleteResponse; it
 * adds no members of its own.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage]
    public class DeleteEmailAccountResponse : DeleteResponse<EmailAccountInListDTO>
    {
        public DeleteEmailAccountResponse()
        {
        }
    }
}
