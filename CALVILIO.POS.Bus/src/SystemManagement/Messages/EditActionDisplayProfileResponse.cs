/*
 * Action display profile edit response that overrides the abstract Data of EditResponse and sets
 * it to a new ActionDisplayProfileForEditionDTO in the constructor, so Data starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class EditActionDisplayProfileResponse : EditResponse<ActionDisplayProfileForEditionDTO>
{
    public EditActionDisplayProfileResponse()
    {
        Data = new ActionDisplayProfileForEditionDTO();
    }

    public override ActionDisplayProfileForEditionDTO Data { get; set; }
}
