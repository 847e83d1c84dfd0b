/*
 * A response whose only field, ErrorMessage, is not set by the constructor and so stays null until
 * assigned.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class SendDocumentByEmailResponse : AbstractMessage
    {
        public string ErrorMessage { get; set; }

        public SendDocumentByEmailResponse()
        {
        }
    }
}
