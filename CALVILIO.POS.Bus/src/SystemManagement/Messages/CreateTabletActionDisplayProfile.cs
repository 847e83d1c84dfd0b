/*
 * Tablet-named pair on CreateRequest and CreateResponse over ActionDisplayProfileForEditionDTO,
 * shaped the same as the smartphone and web POS variants; the request declares nothing.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CreateTabletActionDisplayProfileRequest : CreateRequest<ActionDisplayProfileForEditionDTO>
    {
    }

    [TypeScriptMessage]
    public class CreateTabletActionDisplayProfileResponse : CreateResponse<ActionDisplayProfileForEditionDTO>
    {
        public CreateTabletActionDisplayProfileResponse()
        {
            // New DTO so Data is non-null right after construction.
            Data = new ActionDisplayProfileForEditionDTO();
        }

        public override ActionDisplayProfileForEditionDTO Data { get; set; }
    }
}
