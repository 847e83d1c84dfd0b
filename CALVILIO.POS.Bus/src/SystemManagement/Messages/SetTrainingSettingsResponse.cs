/*
 * Response message with no fields; its arrival alone answers the training settings request.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class SetTrainingSettingsResponse : PosMessages.AbstractMessage
    {
        public SetTrainingSettingsResponse()
        {
        }   
    }
}
