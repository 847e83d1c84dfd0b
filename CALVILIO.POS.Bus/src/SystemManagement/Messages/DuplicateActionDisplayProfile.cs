/*
 * Duplicate request and response over ActionDisplayProfileForEditionDTO; the request overrides an
 * integer Id, starting at 0, and the response overrides Data.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class DuplicateActionDisplayProfileRequest : DuplicateRequest<ActionDisplayProfileForEditionDTO>
    {
        public DuplicateActionDisplayProfileRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessage]
    public class DuplicateActionDisplayProfileResponse : DuplicateResponse<ActionDisplayProfileForEditionDTO>
    {
        public DuplicateActionDisplayProfileResponse()
        {
            // A new DTO here means Data is non-null before a handler fills the response.
            Data = new ActionDisplayProfileForEditionDTO();
        }

        public override ActionDisplayProfileForEditionDTO Data { get; set; }
    }
}
