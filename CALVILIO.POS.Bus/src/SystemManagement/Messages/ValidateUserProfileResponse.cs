/*
 * Validation response for a user profile. The constructor sets Notification to a new
 * NotificationDTO, so it is non-null right after construction.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class ValidateUserProfileResponse : ValidateResponse<UserProfileForEditionDTO>
    {
        public ValidateUserProfileResponse() { Notification = new NotificationDTO(); }

        public override NotificationDTO Notification { get; set; }
    }
}
