/*
 * Reply to ValidateEmailingRequest; the overridden Notification starts as an empty
 * NotificationDTO, so readers can inspect it on a fresh reply without a null check.
 */
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage]
    public class ValidateEmailingResponse : ValidateResponse<EmailingForEditionDTO>
    {
        public ValidateEmailingResponse()
        {
            Notification = new NotificationDTO();
        }

        public override NotificationDTO Notification { get; set; }
    }
}
