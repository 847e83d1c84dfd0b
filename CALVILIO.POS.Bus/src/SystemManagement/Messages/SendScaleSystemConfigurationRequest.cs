/*
 * Request message with no fields, flagged IsBlocking on its attribute; the type itself is the
 * command.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class SendScaleSystemConfigurationRequest : PosMessages.AbstractMessage
    {
        public SendScaleSystemConfigurationRequest()
        {
        }
    }
}
