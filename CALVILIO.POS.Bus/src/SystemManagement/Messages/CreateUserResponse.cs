/*
 * Create response for a user. Data starts as a new UserForEditionDTO, so it is not null right
 * after construction.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class CreateUserResponse : CreateResponse<UserForEditionDTO>
    {
        public CreateUserResponse() { Data = new UserForEditionDTO(); }

        public override UserForEditionDTO Data { get; set; }
    }
}
