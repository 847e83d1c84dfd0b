/*
 * Response message holding one TrainingSettingsDTO, the same type SetTrainingSettingsRequest
 * sends; the constructor creates it, so Settings is not null by default.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetTrainingSettingsResponse : PosMessages.AbstractMessage
    {
        public GetTrainingSettingsResponse()
        {
            // default values
            Settings = new PosDTO.TrainingSettingsDTO();
        }   
       
        public PosDTO.TrainingSettingsDTO Settings { get; set; }
    }
}
