/*
 * Request message with no fields; its type alone asks for the training settings.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetTrainingSettingsRequest : PosMessages.AbstractMessage
    {
        public GetTrainingSettingsRequest()
        {
        }   
    }
}
