/*
 * Validation response typed on WebAdminForEditionDTO. Notification starts as a new
 * NotificationDTO, so it is non-null after construction.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class ValidateWebAdminResponse : ValidateResponse<WebAdminForEditionDTO>
    {
        public ValidateWebAdminResponse() { Notification = new NotificationDTO(); }

        public override NotificationDTO Notification { get; set; }
    }
}
