/*
 * Reply to SaveEmailingRequest, typed on EmailingForEditionDTO through SaveResponse; it adds no
 * members.
 */
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage]
    public class SaveEmailingResponse : SaveResponse<EmailingForEditionDTO>
    {
        public SaveEmailingResponse()
        {
        }
    }
}
