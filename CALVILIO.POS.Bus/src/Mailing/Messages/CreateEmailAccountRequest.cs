/*
 * Request to create an email account, typed on EmailAccountForEditionDTO through CreateRequest; it
 * adds no members.
 */
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage]
    public class CreateEmailAccountRequest : CreateRequest<EmailAccountForEditionDTO>
    {
        public CreateEmailAccountRequest()
        {
        }
    }
}
