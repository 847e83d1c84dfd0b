/*
 * A response with no fields of its own beyond AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class RemoveReportViewResponse : AbstractMessage
    {
        public RemoveReportViewResponse()
        {
        }
    }
}
