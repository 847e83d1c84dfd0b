/*
 * Edit request that selects a user profile by Id; Id defaults to zero until the caller sets it.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class EditUserProfileRequest : EditRequest<UserProfileForEditionDTO>
    {
        public EditUserProfileRequest() { Id = 0; }

        public override int Id { get; set; }
    }
}
