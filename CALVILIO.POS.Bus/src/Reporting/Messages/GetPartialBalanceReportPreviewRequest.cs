/*
 * A request with no fields of its own beyond AbstractMessage; the message type alone carries the
 * request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetPartialBalanceReportPreviewRequest : AbstractMessage
    {
        public GetPartialBalanceReportPreviewRequest()
        {
        }
    }
}
