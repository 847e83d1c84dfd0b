/*
 * Cash control settings duplicate response that overrides the abstract Data of DuplicateResponse
 * and sets it to a new SettingsFileForEditionDTO, so Data starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class DuplicateCashControlSettingsResponse : DuplicateResponse<SettingsFileForEditionDTO>
{
    public DuplicateCashControlSettingsResponse()
    {
        Data = new SettingsFileForEditionDTO();
    }

    public override SettingsFileForEditionDTO Data { get;  set; }
}
