/*
 * Response message returning a single Result string, which starts as an empty string rather than
 * null.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class SendScaleSystemConfigurationResponse : PosMessages.AbstractMessage
    {
        public SendScaleSystemConfigurationResponse()
        {
            // default values
            Result = "";
        }

        public string Result { get; set; }
    }
}
