/*
 * Reply to DeleteEmailingRequest, typed on EmailingInListDTO through DeleteResponse; it adds no
 * members.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage]
    public class DeleteEmailingResponse : DeleteResponse<EmailingInListDTO>
    {
        public DeleteEmailingResponse()
        {
        }
    }
}
