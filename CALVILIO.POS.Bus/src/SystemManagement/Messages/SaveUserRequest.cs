/*
 * Save request for a user, with IsBlocking set to true. Data starts as a new UserForEditionDTO, so
 * it is non-null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class SaveUserRequest : SaveRequest<UserForEditionDTO>
    {
        public SaveUserRequest() { Data = new UserForEditionDTO(); }

        public override UserForEditionDTO Data { get; set; }
    }
}
