/*
 * Validation request for a user profile, built on ValidateRequest, with IsBlocking set to true.
 * Data starts as a new UserProfileForEditionDTO, so the payload is non-null before the caller
 * fills it.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateUserProfileRequest : ValidateRequest<UserProfileForEditionDTO>
    {
        public ValidateUserProfileRequest() { Data = new UserProfileForEditionDTO(); }

        public override UserProfileForEditionDTO Data { get; set; }
    }
}
