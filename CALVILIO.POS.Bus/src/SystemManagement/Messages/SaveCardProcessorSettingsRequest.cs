/*
 * Card processor settings save request that carries the whole entity in Data, which overrides the
 * abstract SaveRequest member and starts as a new SettingsFileForEditionDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class SaveCardProcessorSettingsRequest : SaveRequest<SettingsFileForEditionDTO>
{
    public SaveCardProcessorSettingsRequest()
    {
        Data = new SettingsFileForEditionDTO();
    }

    public override SettingsFileForEditionDTO Data { get; set; }
}
