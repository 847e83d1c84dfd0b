/*
 * Duplicate request naming the source user by Id, which starts at zero. Its attribute leaves
 * IsBlocking unset.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class DuplicateUserRequest : DuplicateRequest<UserForEditionDTO>
    {
        public DuplicateUserRequest() { Id = 0; }

        public override int Id { get; set; }
    }
}
