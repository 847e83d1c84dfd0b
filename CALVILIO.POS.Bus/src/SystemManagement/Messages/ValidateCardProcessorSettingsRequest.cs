/*
 * Card processor settings validation request that carries the settings in Data, which overrides
 * the abstract ValidateRequest member and starts as a new SettingsFileForEditionDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class ValidateCardProcessorSettingsRequest : ValidateRequest<SettingsFileForEditionDTO>
{
    public ValidateCardProcessorSettingsRequest()
    {
        Data = new SettingsFileForEditionDTO();
    }

    public override SettingsFileForEditionDTO Data { get; set; }
}
