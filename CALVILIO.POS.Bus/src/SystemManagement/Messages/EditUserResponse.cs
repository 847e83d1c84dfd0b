/*
 * Edit response for a user. Data starts as a new UserForEditionDTO, so the property is non-null
 * after construction.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class EditUserResponse : EditResponse<UserForEditionDTO>
    {
        public EditUserResponse() { Data = new UserForEditionDTO(); }

        public override UserForEditionDTO Data { get; set; }
    }
}
