/*
 * Delete request for a user profile identified by Id, which starts at zero. Its attribute sets
 * IsBlocking to true.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class DeleteUserProfileRequest : DeleteRequest<UserProfileInListDTO>
    {
        public DeleteUserProfileRequest() { Id = 0; }

        public override int Id { get; set; }
    }
}
