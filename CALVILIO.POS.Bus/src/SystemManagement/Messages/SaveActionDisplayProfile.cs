/*
 * Save request and response over ActionDisplayProfileForEditionDTO; the request is marked
 * IsBlocking = true and overrides Data, which its constructor starts as a new DTO, while the
 * response adds no members.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class SaveActionDisplayProfileRequest : SaveRequest<ActionDisplayProfileForEditionDTO>
    {
        public SaveActionDisplayProfileRequest()
        {
            Data = new ActionDisplayProfileForEditionDTO();
        }

        public override ActionDisplayProfileForEditionDTO Data { get; set; }
    }

    [TypeScriptMessage]
    public class SaveActionDisplayProfileResponse : SaveResponse<ActionDisplayProfileForEditionDTO>
    {
    }
}
