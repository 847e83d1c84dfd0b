/*
 * Request message sending one TrainingSettingsDTO, the type GetTrainingSettingsResponse returns,
 * so the same settings object travels both ways; Settings starts as a new instance.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class SetTrainingSettingsRequest : PosMessages.AbstractMessage
    {
        public SetTrainingSettingsRequest()
        {
            // default values
            Settings = new PosDTO.TrainingSettingsDTO();
        }    

        public PosDTO.TrainingSettingsDTO Settings { get; set; }
    }
}
