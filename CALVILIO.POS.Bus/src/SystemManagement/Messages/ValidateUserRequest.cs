/*
 * Validation request for a user, built on ValidateRequest, with IsBlocking set to true. Data
 * starts as a new, non-null UserForEditionDTO.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateUserRequest : ValidateRequest<UserForEditionDTO>
    {
        public ValidateUserRequest() { Data = new UserForEditionDTO(); }

        public override UserForEditionDTO Data { get; set; }
    }
}
