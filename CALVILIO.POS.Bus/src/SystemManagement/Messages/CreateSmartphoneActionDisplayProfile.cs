/*
 * Request and response on the generic CreateRequest and CreateResponse bases for
 * ActionDisplayProfileForEditionDTO; the request adds no members.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CreateSmartphoneActionDisplayProfileRequest : CreateRequest<ActionDisplayProfileForEditionDTO>
    {
    }

    [TypeScriptMessage]
    public class CreateSmartphoneActionDisplayProfileResponse : CreateResponse<ActionDisplayProfileForEditionDTO>
    {
        public CreateSmartphoneActionDisplayProfileResponse()
        {
            // Assigns a new DTO so the overridden Data starts non-null.
            Data = new ActionDisplayProfileForEditionDTO();
        }

        public override ActionDisplayProfileForEditionDTO Data { get; set; }
    }
}
