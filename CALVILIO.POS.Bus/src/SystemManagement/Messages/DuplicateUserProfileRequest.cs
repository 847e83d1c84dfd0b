/*
 * Duplicate request naming the source user profile by Id, which starts at zero. Unlike the delete
 * requests, its attribute leaves IsBlocking unset.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class DuplicateUserProfileRequest : DuplicateRequest<UserProfileForEditionDTO>
    {
        public DuplicateUserProfileRequest() { Id = 0; }

        public override int Id { get; set; }
    }
}
