/*
 * Delete request and response over ActionDisplayProfileInListDTO; the request overrides Id and
 * sets it to 0 and is marked with IsBlocking = true, while the response adds no members.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class DeleteActionDisplayProfileRequest : DeleteRequest<ActionDisplayProfileInListDTO>
    {
        public DeleteActionDisplayProfileRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessage]
    public class DeleteActionDisplayProfileResponse : DeleteResponse<ActionDisplayProfileInListDTO>
    {
    }
}
