/*
 * Cash control settings edit request that names its target by the Id it overrides from
 * EditRequest; Id starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class EditCashControlSettingsRequest : EditRequest<SettingsFileForEditionDTO>
{
    public EditCashControlSettingsRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}
