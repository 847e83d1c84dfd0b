/*
 * Save request for a user profile, with IsBlocking set to true. Data starts as a new
 * UserProfileForEditionDTO, so it is non-null before the caller fills it.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class SaveUserProfileRequest : SaveRequest<UserProfileForEditionDTO>
    {
        public SaveUserProfileRequest() { Data = new UserProfileForEditionDTO(); }

        public override UserProfileForEditionDTO Data { get; set; }
    }
}
