/*
 * Duplicate response for a user profile. Data is pre-filled with a new UserProfileForEditionDTO,
 * so a freshly built response does not hold null Data.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class DuplicateUserProfileResponse : DuplicateResponse<UserProfileForEditionDTO>
    {
        public DuplicateUserProfileResponse() { Data = new UserProfileForEditionDTO(); }

        public override UserProfileForEditionDTO Data { get; set; }
    }
}
