/*
 * Edit response for a user profile. The constructor sets Data to a new UserProfileForEditionDTO,
 * so Data is not null right after construction.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class EditUserProfileResponse : EditResponse<UserProfileForEditionDTO>
    {
        public EditUserProfileResponse() { Data = new UserProfileForEditionDTO(); }

        public override UserProfileForEditionDTO Data { get; set; }
    }
}
