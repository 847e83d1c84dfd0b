/*
 * Action display profile validation request that carries the profile in Data, which overrides the
 * abstract ValidateRequest member and starts as a new ActionDisplayProfileForEditionDTO, so it is
 * never null by default.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class ValidateActionDisplayProfileRequest : ValidateRequest<ActionDisplayProfileForEditionDTO>
{
    public ValidateActionDisplayProfileRequest()
    {
        Data = new ActionDisplayProfileForEditionDTO();
    }

    public override ActionDisplayProfileForEditionDTO Data { get; set; }
}
