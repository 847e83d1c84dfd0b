/*
 * Action display profile edit request that names the profile by the Id it overrides from
 * EditRequest; Id starts at 0 until set.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class EditActionDisplayProfileRequest : EditRequest<ActionDisplayProfileForEditionDTO>
{
    public EditActionDisplayProfileRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}
