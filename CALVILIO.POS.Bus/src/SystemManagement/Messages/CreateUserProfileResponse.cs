/*
 * Create response for a user profile. The constructor fills Data with a fresh
 * UserProfileForEditionDTO, so Data is not null right after construction.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class CreateUserProfileResponse : CreateResponse<UserProfileForEditionDTO>
    {
        public CreateUserProfileResponse() { Data = new UserProfileForEditionDTO(); }

        public override UserProfileForEditionDTO Data { get; set; }
    }
}
