/*
 * Cash control create response, built the same way as its card processor counterpart: Data
 * overrides the abstract CreateResponse member and starts as a new SettingsFileForEditionDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CreateCashControlSettingsResponse : CreateResponse<SettingsFileForEditionDTO>
{
    public CreateCashControlSettingsResponse()
    {
        Data = new SettingsFileForEditionDTO();
    }
    public override SettingsFileForEditionDTO Data { get; set; }
}
