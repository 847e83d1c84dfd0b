/*
 * Duplicate response for a user. The constructor assigns a new UserForEditionDTO to Data, so Data
 * starts out non-null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class DuplicateUserResponse : DuplicateResponse<UserForEditionDTO>
    {
        public DuplicateUserResponse() { Data = new UserForEditionDTO(); }

        public override UserForEditionDTO Data { get; set; }
    }
}
