/*
 * Edit request that selects a user by Id; Id defaults to zero until the caller sets it.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class EditUserRequest : EditRequest<UserForEditionDTO>
    {
        public EditUserRequest() { Id = 0; }

        public override int Id { get; set; }
    }
}
